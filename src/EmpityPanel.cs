/*
 * A singleton panel that starts hidden and, when asked, shows itself with either the history or
 * the local placeholder child.
 */
using UnityEngine;

	public class EmpityPanel : MonoBehaviour
	{
		public GameObject HistoryEmpity;
		public GameObject LocalEmpity;
		public static EmpityPanel Instance;
		void Start()
		{
			
		}

		void Awake()
		{
			// The last instance to wake becomes the shared one; it hides itself right away.
			Instance = this;
			Hide();
		}
		// Update is called once per frame
		void Update()
		{

		}

		/// <summary>
		/// A showType of 1 or 2 picks one child; any other value shows the panel but leaves both
		/// children as they were.
		/// </summary>
		public void SwitchHistoryLocalEmpity(int showType)
		{
			Show();
			if (showType == 1)
			{
				HistoryEmpity.SetActive(true);
				LocalEmpity.SetActive(false);
			}
			if (showType==2)
			{
				HistoryEmpity.SetActive(false);
				LocalEmpity.SetActive(true);
			}
		}
		
		public void Show()
		{
			this.gameObject.SetActive(true);
		}

		public void Hide()
		{
			this.gameObject.SetActive(false);
		}
	}
