/*
 * Keeps an on-screen and on-disk log: AddLog appends each entry to the Text on this object and to
 * logRecord.txt under persistentDataPath, after a line of asterisks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

public class Log : MonoBehaviour {

    /// <summary>
    /// Bounded to the 30 most recent entries; LengthCheck drops the oldest before each enqueue,
    /// while the on-screen text keeps growing.
    /// </summary>
    private static Queue<string> _logQueue = new Queue<string>();
    private static Text text;
    private static string _logTxtPath = string.Empty;
    private static int _countLimit=30;

	// Use this for initialization
	void Awake () {
        _logTxtPath = Application.persistentDataPath + "/logRecord.txt";
        if (!File.Exists(_logTxtPath))
        {
            File.CreateText(_logTxtPath).Dispose();
        }
        text = GetComponent<Text>();
	}
    /// <summary>
    /// Static, but needs a Log component's Awake to have run first so text and the file path are
    /// set.
    /// </summary>
    public static void AddLog(string content)
    {
        LengthCheck();
        _logQueue.Enqueue(content);
        text.text += "_____" + content;
        if (File.Exists(_logTxtPath))
        {
            using (StreamWriter writer = new StreamWriter(_logTxtPath, true))
            {
                writer.WriteLine("******************************************");
                writer.WriteLine(content);
            }
        }
    }

    private static void LengthCheck(){
        if (_logQueue.Count >= _countLimit)
        {
            _logQueue.Dequeue();
        }
    }

}
