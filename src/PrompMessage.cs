/*
 * Holds one centered prompt: its text, type, display time in seconds, an optional callback run
 * when it closes, and its running display coroutine. Equality is by content alone, which the
 * duplicate checks in CenterPrompCtrl.Add rely on.
 */
using UnityEngine;
using System;

public class PrompMessage
{
    public string content
    {
        get; private set;
    }

    public CenterPrompType type
    {
        get; private set;
    }

    public float showTime
    {
        get; private set;
    }

    Coroutine m_corou;
    public Coroutine corou
    {
        get
        {
            return m_corou;
        }

        // Assigning a coroutine also marks the message as played.
        set
        {
            m_corou = value;
            hasBeenPlay = true;
        }
    }

    public Action OnCallBack;

    public int priority
    {
        get; private set;
    }

    public bool hasBeenPlay
    {
        get;
        set;
    }

    /// <summary>
    /// Defaults to Normal type and a 5-second show time.
    /// </summary>
    public PrompMessage(string content)
    {
        Debug.Log("Tomas log3");
        this.content = content;
        this.type = CenterPrompType. Normal;
        this.showTime = 5;
        OnCallBack = null;
        this.hasBeenPlay = false;
        this.priority = 0;
    }

    public PrompMessage(string content, CenterPrompType type)
    {
        this.content = content;
        this.type = type;
        this.showTime = 5;
        OnCallBack = null;
        this.hasBeenPlay = false;
        this.priority = 0;
    }

    public PrompMessage(string content, CenterPrompType type, float showTime)
    {
        this.content = content;
        this.type = type;
        this.showTime = showTime;
        OnCallBack = null;
        this.hasBeenPlay = false;
        this.priority = 0;
    }

    public PrompMessage(string content, CenterPrompType type, float showTime, Action OnCallBack)
    {
        this.content = content;
        this.type = type;
        this.showTime = showTime;
        this.OnCallBack = OnCallBack;
        this.hasBeenPlay = false;
        this.priority = 0;
    }

    public PrompMessage(string content, CenterPrompType type, float showTime, Action OnCallBack, int priority)
    {
        this.content = content;
        this.type = type;
        this.showTime = showTime;
        this.OnCallBack = OnCallBack;
        this.hasBeenPlay = false;
        this.priority = priority;
    }

    /// <summary>
    /// The call prompt passes 0 here to end its display at once.
    /// </summary>
    public void ResetTime(float time)
    {
        showTime = time;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (!(obj is PrompMessage))
        {
            return false;
        }
        PrompMessage t = obj as PrompMessage;
        // Type, show time and callback are ignored: a battery and a normal message with the same
        // text count as equal.
        if (content.Equals(t.content))
        {
            return true;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}
