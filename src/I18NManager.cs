/*
 * Lazily created singleton mapping fixed Chinese category labels to English names. The constructor
 * fills the dictionary once. GetString returns the English value for a known key; for an unknown
 * key it logs the key and returns it, so an unmatched label shows unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class I18NManager 
{
    public const bool isEnglish = true;

    private Dictionary<string, string> dict;

    private static I18NManager _instance;


	public string GetString(string key)
	{
		string result = string.Empty;

		if (dict.TryGetValue(key, out result))
		{
			return result;
		}

		Debug.Log("I18NManager cannot find value for key : " + key);

		return key;
	}

	protected I18NManager()
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		//全景VR
		d.Add("首页推荐", "Recommendation");
		d.Add("优酷独家", "Exclusive");
		d.Add("热门综艺", "TV Show");
		d.Add("大麦VR专区", "Stars");
		d.Add("VR全民大赛", "Awards");
		d.Add("极限运动", "X-sports");
		d.Add("人文艺术", "Arts");
		d.Add("全景游戏", "Games");
		d.Add("越野竞技", "Cars");
		dict = d;
	}

    public static I18NManager Instance
    {
        get
        {

            if (_instance == null)
            {
                _instance = new I18NManager();
            }
            return _instance;
        }
    }
}
