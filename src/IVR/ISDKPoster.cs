/*
 * Sends server requests one at a time in queue order. PostToServer only queues a message; Update
 * starts a WWW post when none is busy, at most one per frame. DoPost waits for the request to
 * finish or time out, hands the response to the message's handler coroutine, and only then clears
 * the busy flag so the next message can go.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace IVR
{
	public class ISDKPoster : MonoBehaviour
	{
		private static ISDKPoster m_Instance;
		
		public static ISDKPoster Instance{
			get{
				if (null == m_Instance){
					Debug.LogError("There is no ISDKPoster in scene!");
					return null;
				}
				return m_Instance;
			}
		}
		
		/// <summary>
		/// Timeout in seconds, measured by DoPost in summed frame time.
		/// </summary>
		private float timeOut = 30f;
		
		private Queue mQueue;
		
		private bool bBusy; 
		
		public void Awake(){
			m_Instance = this;
			mQueue =new Queue();
			bBusy = false;
		}
		
		public void Update(){
			if (!bBusy && mQueue.Count > 0){
				bBusy = true;
				
				MessageQueue msg = mQueue.Dequeue() as MessageQueue ;
				
				string postUrl = ISDK.Instance.GetPostUrl(msg.type);
				
				IVRLog.Log("ISDK : Post [" + msg.type + "] to server [" + postUrl + "] !");
				
				Dictionary<string,string> header = msg.post.headers;
				ISDK.Instance.SetHeaders(header);
				
				WWW www = new WWW (postUrl,msg.post.data,header);
				
				StartCoroutine(DoPost(www,msg.handler,msg.type));
			}
		}
		
		public void SetTimeOut(float time){
			timeOut = time;
		}
		
		public void PostToServer(ISDK.PostMsgType eType,WWWForm postRequest,ISDKHandler handler){
			MessageQueue msg = new MessageQueue(eType, postRequest, handler);
			mQueue.Enqueue(msg);
		}
		
		public IEnumerator DoPost(WWW postRequest,ISDKHandler handler,ISDK.PostMsgType eType){
			float time = 0;
			
			// Frame times add up until they pass the limit; with the default 30, a request still
			// pending after 30 s reports 501 and frees the queue.
			while(!postRequest.isDone){
				time += Time.deltaTime;
				if (time > timeOut){
					bBusy = false;
					ISDKCallback.DoCallback(eType,ISDKHandler.SERVER_TIMEOUT);
					yield break;
				}
				yield return null;
			}
			
			if (postRequest.error != null){
				IVRLog.Warning("ISDK : Request Error :" + postRequest.error);
				// A failed logout gets no callback; any other failure reaches the handler as null
				// data, which produces the 500 callback.
				if (eType != ISDK.PostMsgType.PMT_LOGOUT){
					yield return handler.RespondHandler(eType,null,null);
				}
			}else{
				yield return handler.RespondHandler(eType,postRequest.text,postRequest.responseHeaders);
			}
			
			yield return null;
			
			bBusy = false;
		}
		
		private sealed class MessageQueue
		{
			public ISDK.PostMsgType type;
			public WWWForm post;
			public ISDKHandler handler;
			
			public MessageQueue(ISDK.PostMsgType type,WWWForm post,ISDKHandler handler){
				this.type = type;
				this.post = post;
				this.handler = handler;
			}
		};
	}
}
