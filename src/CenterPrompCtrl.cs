/*
 * Shows one centered prompt at a time (app notification, battery warning, call, overheating
 * notice) and queues the rest. Add either shows a message at once, lets it preempt the one on
 * screen by type, or puts it in one of three static queues. ShowMessage fills and activates the
 * matching panel and waits the message's show time in unscaled seconds. CloseMessage then hides it
 * and PlayNextMessage pulls the next queued one. The current message and the queues are static, so
 * they outlive this component, and a later instance resumes the current message in Start. Device
 * events arrive through ReceiveMessage's static events, subscribed in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;

public class CenterPrompCtrl : MonoBehaviour
{
    /// <summary>
    /// Normal messages; GetNextMessage serves these last.
    /// </summary>
    private static Queue<PrompMessage> m_NormalMessageQueue = new Queue<PrompMessage>();

    /// <summary>
    /// Holds Immediate, Battery and Temprature messages together, so among themselves they are
    /// shown strictly in arrival order, after calls and before normal messages.
    /// </summary>
    private static Queue<PrompMessage> m_ImmediateMessageQueue = new Queue<PrompMessage>();

    /// <summary>
    /// Call messages; GetNextMessage serves these before any other queue.
    /// </summary>
    private static Queue<PrompMessage> m_TelephoneQueue = new Queue<PrompMessage>();

    [SerializeField]
    private GameObject m_normalObj;
    [SerializeField]
    private GameObject m_batteryObj;
    [SerializeField]
    private GameObject m_telephoneObj;
    [SerializeField]
    private GameObject m_tempratureObj;
    /// <summary>
    /// Set once its warning has been added and never cleared, so each battery warning appears at
    /// most once per controller instance.
    /// </summary>
    private bool showBatteryAlert20;
    private bool showBatteryAlert10;
    private static float m_time =0;
    /// <summary>
    /// Message on screen, or null when idle; Add treats null as "show immediately".
    /// </summary>
    private static PrompMessage m_message = null;

    /// <summary>
    /// Compared against in Add's duplicate checks, alongside the message on screen.
    /// </summary>
    private static PrompMessage m_nextMessage = null;

    public static CenterPrompCtrl _Instance
    {
        get; private set;
    }

    void Awake()
    {
        _Instance = this;
        ReceiveMessage.OnPhoneCall += OnPhoneCall;
        ReceiveMessage.OnHighTemprature += OnHighTemprature;
        ReceiveMessage.OnBatteryChange += OnBatteryChange;
    }

    void OnApplicationFocus(bool state)
    {
        // Ignores focus changes in the first 0.1 s after a level load, so a focus event arriving
        // while loading does not dismiss a call prompt.
        if (Time.timeSinceLevelLoad < 0.1f)
        {
            return;
        }

        if (state)
        {
            // Regaining focus while a call prompt is up dismisses it and moves on to the next
            // queued message.
            if (m_message != null && m_message.type == CenterPrompType.TelePhone)
            {
                //打电话半息屏会触发,所以暂时先这样处理：
                SkipCurrentMessage();
            }
        }
    }

    void Start()
    {
        // A message left in the static field when this instance starts is shown again on this
        // instance's panels; its timer restarts from zero because the elapsed time is local to
        // ShowMessage.
        if (m_message != null)
        {
            m_message.corou = StartCoroutine(ShowMessage());
        }
    }

    void OnDestroy()
    {
        ReceiveMessage.OnPhoneCall -= OnPhoneCall;
        ReceiveMessage.OnHighTemprature -= OnHighTemprature;
        ReceiveMessage.OnBatteryChange -= OnBatteryChange;
    }
    void Update()
    {
        // Keyboard test hooks: F1 to F6 each add one sample message (F4 a call flagged "false", F6
        // a call with another flag), and F7 skips the current prompt.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            Add(new PrompMessage("{\"name\":\"应用名称\",\"content\":\"normal\"}",CenterPrompType.Normal));
        }
        else if (Input.GetKeyDown(KeyCode.F2))
        {
            Add(new PrompMessage("{\"name\":\"应用名称\",\"content\":\"immediate\"}", CenterPrompType.Immediate));
        }
        else if (Input.GetKeyDown(KeyCode.F3))
        {
            Add(new PrompMessage("手机电量剩余20%", CenterPrompType.Battery));
        }
        else if (Input.GetKeyDown(KeyCode.F4))
        {
            Add(new PrompMessage("false|10000000001|Tomas", CenterPrompType.TelePhone, 60));
        }
        else if (Input.GetKeyDown(KeyCode.F5))
        {
            Add(new PrompMessage(string.Empty, CenterPrompType.Temprature));
        }
        else if (Input.GetKeyDown(KeyCode.F6))
        {
            Add(new PrompMessage("true|10000000001|Tomas", CenterPrompType.TelePhone,60));
        }
        else if (Input.GetKeyDown(KeyCode.F7))
        {
            SkipCurrentMessage();
        }
    }

    public void Add(PrompMessage message)
    {
        Debug.Log("Tomas log4");
        // Nothing on screen: show the new message at once without touching the queues.
        if (m_message == null)
        {
            m_message = message;
            m_message.corou = StartCoroutine(ShowMessage());
            return;
        }
        // The displaced message is closed, so its callback runs, and it is discarded rather than
        // requeued.
        if (PriorityCompare(message))
        {
            CloseMessage();
            m_message = message;
            m_message.corou = StartCoroutine(ShowMessage());
        }
        else
        {
            if (message.type == CenterPrompType.Immediate || message.type == CenterPrompType.Battery || message.type == CenterPrompType.Temprature)
            {
                // PrompMessage.Equals compares content only, so a message whose text matches one
                // already in this queue or on screen is dropped, even if its type differs; e.g. a
                // second battery message with identical text never shows.
                if (m_ImmediateMessageQueue.Contains(message) || (message != null && message.Equals(m_message)) || (m_nextMessage != null && m_nextMessage.Equals(message)))
                {
                    Debug.Log("Add before : " + message.content);
                    return;
                }
                m_ImmediateMessageQueue.Enqueue(message);
            }
            else if (message.type == CenterPrompType.Normal)
            {
                // Same duplicate rule, checked against the normal queue.
                if (m_NormalMessageQueue.Contains(message) || (message != null && message.Equals(m_message)) || (m_nextMessage != null && m_nextMessage.Equals(message)))
                {
                    Debug.Log("Add before : " + message.content);
                    return;
                }
                m_NormalMessageQueue.Enqueue(message);
            }
            else if (message.type == CenterPrompType.TelePhone)
            {
                // Same duplicate rule, checked against the call queue.
                if (m_TelephoneQueue.Contains(message) || (message != null && message.Equals(m_message)) || (m_nextMessage != null && m_nextMessage.Equals(message)))
                {
                    Debug.Log("Add before : " + message.content);
                    return;
                }
                m_TelephoneQueue.Enqueue(message);
            }


        }
    }

    /// <summary>
    /// 若targetMessage优先级高,返回true
    /// </summary>
    /// <param name="targetMessage"></param>
    /// <returns></returns>
    private bool PriorityCompare(PrompMessage targetMessage)
    {
        if (m_message == null)
        {
            return false;
        }
        // Priority is the numeric order of CenterPrompType values: a larger value preempts. Within
        // one type, only Immediate and TelePhone replace the current message; two Battery messages
        // in a row do not, so the second waits in the queue.
        if (targetMessage.type > m_message.type)
        {
            return true;
        }
        else if (targetMessage.type == m_message.type)
        {
            if (targetMessage.type == CenterPrompType.Immediate)
            {
                //immediate后面紧跟immediate
                return true;
            }
            if (targetMessage.type == CenterPrompType.TelePhone)
            {
                //来N个电话时 只显示最近的一个
                return true;
            }
           
        }
        
        return false;
    }

    public void SkipCurrentMessage()
    {
        // No-op when idle, so it never pulls from the queues on an empty screen.
        if (m_message == null)
        {
            return;
        }
        CloseMessage();
        PlayNextMessage();
    }

    private PrompMessage GetNextMessage()
    {
        
        // Strict order across queues: any waiting call goes before any Immediate, Battery or
        // Temprature message, and those before Normal ones; each queue is first-in first-out.
        if (m_TelephoneQueue.Count > 0)
        {
            return m_TelephoneQueue.Dequeue();
        }
        if (m_ImmediateMessageQueue.Count > 0)
        {
            return m_ImmediateMessageQueue.Dequeue();
        }
        if (m_NormalMessageQueue.Count > 0)
        {
            return m_NormalMessageQueue.Dequeue();
        }
        return null;
    }

    IEnumerator ShowMessage()
    {       
        // Each type has its own panel except Normal and Immediate, which share m_normalObj.
        if (m_message.type == CenterPrompType.Battery)
        {
            m_batteryObj.SetActive(true);
            Text t = m_batteryObj.transform.Find("Text").GetComponent<Text>();
            t.text = m_message.content;
        }
        else if (m_message.type == CenterPrompType.TelePhone)
        {
            // Call content must have at least three '|'-separated fields: flag, number, name.
            string[] datas = m_message.content.Split(new char[] { '|' });
            string hasOrNot = datas[0];
            string phoneNumber = datas[1];
            string contactName = datas[2];
            m_telephoneObj.SetActive(true);

            // Any flag other than "false" sets show time to zero, so the wait loop is skipped and
            // the panel is closed before the coroutine first yields.
            if (!hasOrNot.Equals("false"))
                m_message.ResetTime(0);
            // An empty contact name falls back to the number.
            m_telephoneObj.transform.Find("Name").GetComponent<Text>().text = string.IsNullOrEmpty(contactName)? phoneNumber: contactName;
        }
        else if (m_message.type == CenterPrompType.Temprature)
        {
            m_tempratureObj.SetActive(true);
        }
        else if (m_message.type == CenterPrompType.Normal || m_message.type == CenterPrompType.Immediate)
        {
            // Content is {"name": the sender's name, "content": the text}.
            JsonData json = JsonMapper.ToObject(m_message.content);
            m_normalObj.SetActive(true);
            m_normalObj.transform.Find("Name").GetComponent<Text>().text = (string)json["name"];
            m_normalObj.transform.Find("Text").GetComponent<Text>().text = (string)json["content"];
        }

        // Counts unscaled time, so the display length holds even when Time.timeScale is 0 or
        // changed.
        float time = 0;
        while (time < m_message.showTime)
        {
            time += Time.unscaledDeltaTime;
            yield return null;
        }
        CloseMessage();
        PlayNextMessage();
    }

    public void CloseMessage()
    {
        // Requires m_message to be non-null.
        if (m_message.type == CenterPrompType.Normal)
        {
            Debug.Log("close normal");
            m_normalObj.SetActive(false);
        }
        else if (m_message.type == CenterPrompType.Immediate)
        {
            m_normalObj.SetActive(false);
        }
        else if (m_message.type == CenterPrompType.Battery)
        {
            m_batteryObj.SetActive(false);
        }
        else if (m_message.type == CenterPrompType.TelePhone)
        {
            m_telephoneObj.SetActive(false);
        }
        else if (m_message.type == CenterPrompType.Temprature)
        {
            m_tempratureObj.SetActive(false);
        }

        // The callback runs on every close, whether time ran out or the message was skipped or
        // preempted; for the overheating prompt this quits the application.
        if (m_message.OnCallBack != null)
        {
            m_message.OnCallBack();
        }

        // Stopping the display coroutine keeps a skipped or preempted message's timer from later
        // closing the message that replaced it.
        if (m_message.corou != null)
        {
            StopCoroutine(m_message.corou);
        }
        
        m_message = null;
    }

    private void PlayNextMessage()
    {
        // When all queues are empty this leaves m_message null, the idle state Add checks for.
        m_message = GetNextMessage();

        if (m_message != null)
        {
            m_message.corou = StartCoroutine(ShowMessage());
        }
    }

    void OnPhoneCall(string value)
    {
        // The first '|' field decides: "false" is handled as an incoming call shown for 60 s, and
        // anything else as a hang-up.
        string[] data = value.Split(new char[] { '|' });
        string hasOrNot = data[0];
        if (hasOrNot.Equals("false"))
        {
            //来电
            Add(new PrompMessage(value, CenterPrompType.TelePhone, 60));
        }
        else
        {
            Debug.Log("Tomas: turn off phonecall");
            //挂电话
            StartCoroutine(DelayToUpdatePhoneNetType());
            // Skips whatever prompt is on screen, call or not, while the network poll first waits
            // two seconds.
            SkipCurrentMessage();
        }
    }

    IEnumerator DelayToUpdatePhoneNetType()
    {
        // Polls every two seconds. The first non-empty result other than "2G" within ten polls is
        // applied to every active UITopBarControl, then the loop stops. Empty or "2G" results
        // retry; the eleventh poll, about 22 s in, ends the loop without applying anything.
        int count = 0;
        while (true)
        {
            ++count;
            yield return new WaitForSeconds(2.0f);
            string wifiType = MelneRoPlugin.Instance.GetNetworkType();
            Debug.Log("tomas test wifi type: " + wifiType + count);
            if (!string.IsNullOrEmpty(wifiType) && !wifiType.Equals("2G") && count <= 10)
            {
                UITopBarControl[] topBars = FindObjectsOfType<UITopBarControl>();
                for (int i = 0; i < topBars.Length; ++i)
                {
                    topBars[i].SetWifi(wifiType);
                }
                break;
            }
            else if(string.IsNullOrEmpty(wifiType)|| wifiType.Equals("2G"))
            {
                if (count <= 10)
                    continue;
                else
                    break;
            }
            break;
        }
    }

    void OnHighTemprature()
    {
        // Shown for 5 s; its callback quits the application, and because the callback runs in
        // CloseMessage, skipping or preempting it quits too.
        Add(new PrompMessage("手机温度过高，将退出VR场景", CenterPrompType.Temprature, 5, ()=> Application.Quit()));
    }

    void OnBatteryChange(string message)
    {
        // The first field is a whole percentage. E.g. "15" gives 0.15, inside (0.1, 0.2], so the
        // 20% warning; a later "8" gives 0.08 and the 10% warning. A drop straight from above 20
        // to 8 shows only the 10% warning.
        string[] mes = message.Split(new char[] { '|' });
        float battery = int.Parse(mes[0]) / 100.0f;
        battery = Mathf.Clamp01(battery);
        if (!showBatteryAlert20 && battery <= 0.2f && battery > 0.1f)
        {
            showBatteryAlert20 = true;
            Add(new PrompMessage("电量不足20%", CenterPrompType.Battery));
        }
        if (!showBatteryAlert10 && battery <= 0.1f)
        {
            showBatteryAlert10 = true;
            Add(new PrompMessage("电量不足10%", CenterPrompType.Battery));
        }
    }
}
