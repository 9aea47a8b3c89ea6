/*
 * Loads a tab- or comma-separated table and hands each row to subclasses. Init takes the text from
 * the first available source: a cache entry when URL starts with '@', a web download through
 * ICWebText, the Text field, then the Info asset. A failed download falls back to Text and then
 * Info in the same way. Read splits the text into rows, keys each row by the Key column, calls
 * BeforeRead, OnReadRow for every row and AfterRead, then sets loaded one second later.
 */
using System;
using UnityEngine;
using SELSATIX;

public class BCInfoReader : MonoBehaviour
{
    public string URL;
    public string Text;
    public TextAsset Info;
    public BCCharSplite CharSplite;
    public System.Text.Encoding Encoding = System.Text.Encoding.UTF8;
    public bool AutoRead = true;
    public string Key = string.Empty;
    [Tooltip("问题是否加载完成")]
    public bool loaded = false;
    [Header(".运行时：信息读取处理事件，毫秒.")]
    public float Reading = 0;
    public int CountLoaded = 0;
    float _last = 0;
    public void Load(string text)
    {
        Load(text, true);
    }

    public void Load(string text, bool _clean)
    {
        Text = text;
        Read(_clean);
    }

    public void Load(string path, string filename)
    {
        string full = string.Format("{0}/{1}", path, filename);
        Text = LoadInfoText(full);
        Read(true);
    }

    /// <summary>
    /// An empty url goes straight to the failure path, which reads Text or Info instead.
    /// </summary>
    public void Load(string url, float wait)
    {
        URL = url;
        if (string.IsNullOrEmpty(URL))
        {
            OnWebResult(false, string.Empty);
            return;
        }
        ICWebText wt = GetComponent<ICWebText>();
        if (wt == null)
        {
            wt = gameObject.AddComponent<ICWebText>();
        }
        if (wt != null)
        {
            wt.MaxWait = wait;
            wt.Load(URL, OnWebResult);
        }
    }

    protected virtual void Awake()
    {
        _last = Time.time;
        if (AutoRead)
        {
            Init();
        }
    }
    protected virtual void Start()
    {

    }

    void Init()
    {
        string url = URL;
        if ((!string.IsNullOrEmpty(url)) && (url.Length > 0) && (url[0] == '@'))
        {
            // Removes every '@' to form the cache key. On a cache miss url is cleared, so no
            // download is tried and Text or Info is read instead.
            Text = ICWebCache.LoadCache(url.Replace("@", string.Empty));
            if (!string.IsNullOrEmpty(Text))
            {
                Read(true);
                return;
            }
            url = string.Empty;
        }
        if (!string.IsNullOrEmpty(url))
        {
            ICWebText wt = GetComponent<ICWebText>();
            if (wt == null)
            {
                wt = gameObject.AddComponent<ICWebText>();
            }
            if (wt != null)
            {
                wt.Load(url, OnWebResult);
            }
        }
        else if (!string.IsNullOrEmpty(Text))
        {
            Read(true);
        }
        else if (Info != null)
        {
            if (!string.IsNullOrEmpty(Info.text))
            {
                Text = Info.text;
                Read(true);
            }
        }
    }
    protected virtual string SerialWebResult(string _text)
    {
        return _text;
    }
    void OnWebResult(bool _success, string _text)
    {
        if (_success)
        {
            Text = SerialWebResult(_text);
            Read(true);
        }
        else if (!string.IsNullOrEmpty(Text))
        {
            Read(true);
        }
        else if (Info != null)
        {
            if (!string.IsNullOrEmpty(Info.text))
            {
                Text = Info.text;
                Read(true);
            }
        }
    }
    void Read(bool _clean)
    {
        loaded = false;
        // Called even when there is no text, so a subclass can clear old rows before the early
        // return; loaded then stays false.
        BeforeRead(_clean);
        if (string.IsNullOrEmpty(Text))
        {
            return;
        }
        // A static setting on NLTextFile, assigned before each parse.
        NLTextFile.DefaultEncode = Encoding;
        NLTable tab = null;
        switch (CharSplite)
        {
            case BCCharSplite.csTab:
                tab = new NLTable(Text, '\n', '\t');
                break;
            case BCCharSplite.csComma:
                tab = new NLTable(Text, '\n', ',');
                break;
        }
        // A CharSplite value other than tab or comma leaves tab null, and nothing is read.
        if (tab == null)
        {
            return;
        }
        CountLoaded = tab.Rows.Count;
        if (string.IsNullOrEmpty(Key))
        {
            // Once chosen, the first column's name stays in Key and is used for later reads too.
            Key = tab.GetColumn(0);
        }
        string key = string.Empty;
        for (int i = 0; i < tab.Rows.Count; i++)
        {
            key = tab.Rows[i][Key].AsString;
            NLIni ini = tab.Rows[i].ToIni();
            // The bool returned by OnReadRow is ignored.
            OnReadRow(key, ini);
        }
        AfterRead();
        // Cleared so that a later failed download does not fall back to reading this text again.
        Text = string.Empty;
        Invoke("EndCheck", 1.0f);
    }

    void EndCheck()
    {
        loaded = true;
        // Example: Awake at 2.0 s and EndCheck at 3.5 s give 1000 × 1.5 − 1000 = 500 ms.
        Reading = 1000 * (Time.time - _last) - 1000;
    }

    protected virtual void BeforeRead(bool _clean)
    {
    }
    protected virtual void AfterRead()
    {
    }
    protected virtual bool OnReadRow(string _key, NLIni _ini)
    {
        return true;
    }

    public static string LoadInfoText(string _filepath)
    {
        TextAsset ta = Resources.Load<TextAsset>(_filepath);
        if (ta != null)
        {
            return ta.text;
        }
        return string.Empty;
    }
}
