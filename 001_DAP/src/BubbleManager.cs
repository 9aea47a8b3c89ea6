using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Owns the board: spawns the bubbles (the physics drops them between ContectEdge's walls), finds
/// the linked same bubbles of a tapped one and clears them for their score.
/// </summary>
public class BubbleManager : MonoBehaviour
{
    public static BubbleManager Instance;

    /// <summary>
    /// Prefabs by kind, the tens of the bubble ID: 0 normal, 1 stone, 2 special.
    /// </summary>
    public BubbleUnit[] bubblePrefabs;
    public BDScoreTip scoreTip;
    public int initCount = 50;

    public List<BubbleUnit> bubbleList = new List<BubbleUnit>();
    public bool isCanClick = false;
    public int score = 0;

    private Queue<int> mSpawn = new Queue<int>();
    private int mWaiting = 0;
    private int mLaid = 0;
    private int mLaying = 0;
    private int mRow = 1;
    private bool mCleaning = false;
    private bool mRefreshing = false;

    public int BubbleCount
    {
        get { return bubbleList.Count; }
    }

    public bool IsCleaning
    {
        get { return mCleaning; }
    }

    /// <summary>
    /// True while bubbles are waiting to be spawned or recoloured.
    /// </summary>
    public bool isFreshing
    {
        get { return mSpawn.Count > 0 || mWaiting > 0 || mRefreshing; }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void FixedUpdate()
    {
        // One new bubble a step, dropped from the spawn line: a layout's bubbles into its columns.
        if (mSpawn.Count > 0 && !mCleaning)
        {
            Vector3 born = BornPos();
            Spawn(mSpawn.Dequeue(), mLaid < mLaying ? new Vector3(Column(mLaid++, mRow), born.y, 0) : born);
        }
        if (mSpawn.Count == 0)
        {
            mLaid = mLaying = 0;
        }
    }

    #region Spawning

    public void InitGame()
    {
        AddBubble(initCount);
    }

    public void AddBubble(int _count)
    {
        for (int i = 0; i < _count; i++)
        {
            mSpawn.Enqueue(RandomID());
        }
    }

    /// <summary>
    /// Empties the board at once and lays these bubbles on it in rows as wide as the walls hold:
    /// stacked from the floor when sorted, otherwise dropped one by one into their columns.
    /// </summary>
    public void Fresh(int[] _ids, bool _sorted)
    {
        RemoveAll();
        int row = RowLength();
        if (!_sorted)
        {
            for (int i = 0; i < _ids.Length; i++)
            {
                mSpawn.Enqueue(_ids[i]);
            }
            mLaid = 0;
            mLaying = _ids.Length;
            mRow = row;
            return;
        }
        float floor = Room().yMin;
        float d = 2f * Radius(bubblePrefabs[0]);
        for (int i = 0; i < _ids.Length; i++)
        {
            Spawn(_ids[i], new Vector3(Column(i, row), floor + d * (0.5f + i / row), 0));
        }
    }

    /// <summary>
    /// How many bubbles a row of a layout holds: as many as fit between the walls.
    /// </summary>
    int RowLength()
    {
        return Mathf.Max(1, Mathf.FloorToInt(Room().width / (2f * Radius(bubblePrefabs[0]))));
    }

    /// <summary>
    /// Where the layouts lie: between the walls ContectEdge placed, or on the screen where a scene has none.
    /// </summary>
    static Rect Room()
    {
        ContectEdge edge = FindObjectOfType<ContectEdge>();
        if (edge != null)
            return Rect.MinMaxRect(edge.leftWall.position.x + edge.leftWidth / 2f, edge.bottomWall.position.y + edge.bottomWidth / 2f,
                edge.rightWall.position.x - edge.rightWidth / 2f, edge.topWall.position.y - edge.topWidth / 2f);
        Vector3 lb = Camera.main.ScreenToWorldPoint(Vector3.zero);
        Vector3 rt = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        return Rect.MinMaxRect(lb.x, lb.y, rt.x, rt.y);
    }

    /// <summary>
    /// The x of a layout's i-th bubble in rows of _row: rows centred on the board, filled from the left.
    /// </summary>
    float Column(int _i, int _row)
    {
        return (_i % _row - (_row - 1) * 0.5f) * 2f * Radius(bubblePrefabs[0]);
    }

    public void Fresh(int _count, bool _sorted)
    {
        int[] ids = new int[_count];
        for (int i = 0; i < _count; i++)
        {
            ids[i] = RandomID();
        }
        Fresh(ids, _sorted);
    }

    /// <summary>
    /// Drops _count bubbles of _ids from _start on, after _delay seconds.
    /// </summary>
    public void FreshBubble(int[] _ids, int _start, int _count, float _delay)
    {
        int[] ids = new int[Mathf.Max(0, Mathf.Min(_count, _ids.Length - _start))];
        System.Array.Copy(_ids, _start, ids, 0, ids.Length);
        mWaiting++;
        StartCoroutine(FreshLater(ids, _delay));
    }

    IEnumerator FreshLater(int[] _ids, float _delay)
    {
        yield return new WaitForSeconds(_delay);
        for (int i = 0; i < _ids.Length; i++)
        {
            mSpawn.Enqueue(_ids[i]);
        }
        mWaiting--;
    }

    /// <summary>
    /// Gives every normal bubble a new random colour.
    /// </summary>
    public void ReFreshAll(float _delay, UnityAction _onFinish)
    {
        StartCoroutine(ReFreshing(_delay, _onFinish));
    }

    IEnumerator ReFreshing(float _delay, UnityAction _onFinish)
    {
        mRefreshing = true;
        yield return new WaitForSeconds(_delay);
        foreach (BubbleUnit bubble in bubbleList)
        {
            if (bubble.BType == 0)
            {
                bubble.SetData(RandomID());
            }
        }
        yield return new WaitForSeconds(0.5f);
        mRefreshing = false;
        if (_onFinish != null)
        {
            _onFinish();
        }
    }

    BubbleUnit Spawn(int _id, Vector3 _pos)
    {
        int kind = Mathf.Clamp(_id / 10, 0, bubblePrefabs.Length - 1);
        BubbleUnit bubble = Instantiate(bubblePrefabs[kind], transform);
        bubble.transform.position = _pos;
        bubble.gameObject.SetActive(true);
        bubble.SetData(_id);
        bubbleList.Add(bubble);
        return bubble;
    }

    /// <summary>
    /// Normal bubbles take the colours 1 to 5, as the challenge's filler does.
    /// </summary>
    static int RandomID()
    {
        return Random.Range(1, 6);
    }

    static Vector3 BornPos()
    {
        if (BD.Instance != null)
            return BD.BubbleBornPos;
        if (NBChallengeController.Instance != null)
            return NBChallengeController.BubbleBornPos;
        return new Vector3(Random.Range(-220, 220), 250, 0);
    }

    #endregion

    #region Clearing

    /// <summary>
    /// A tapped bubble clears with its linked same bubbles when there are at least
    /// BBubble.CleanLinks of them; a special bubble bursts on its own.
    /// </summary>
    public void Clean(BubbleUnit _bubble)
    {
        if (_bubble == null || !bubbleList.Contains(_bubble))
            return;

        SpecialBubbleUnit special = _bubble as SpecialBubbleUnit;
        if (special != null)
        {
            special.Burst();
            return;
        }

        List<BubbleUnit> links = GetLinkBubble(_bubble);
        if (links.Count < BBubble.CleanLinks)
            return;

        // Stones touching the group take a hit each and break at no hits left.
        foreach (BubbleUnit bubble in bubbleList.ToArray())
        {
            if (bubble is StoneBubbleUnit && Touching(bubble, links))
            {
                bubble.ReduceHitCount();
                if (bubble.hitCount <= 0)
                    links.Add(bubble);
            }
        }
        AudioManager.Instance.PlayBubble();
        Pop(links);
    }

    /// <summary>
    /// Clears one bubble hit by an effect; a stone only takes a hit until it breaks.
    /// </summary>
    public void CleanOne(BubbleUnit _bubble)
    {
        if (_bubble == null || !bubbleList.Contains(_bubble))
            return;
        if (_bubble is StoneBubbleUnit)
        {
            _bubble.ReduceHitCount();
            if (_bubble.hitCount > 0)
                return;
        }
        Pop(new List<BubbleUnit> { _bubble });
    }

    /// <summary>
    /// The bubble and every same bubble reached from it through touching same bubbles. Stones and
    /// special bubbles link to nothing.
    /// </summary>
    public List<BubbleUnit> GetLinkBubble(BubbleUnit _bubble)
    {
        List<BubbleUnit> links = new List<BubbleUnit>();
        if (_bubble == null)
            return links;
        links.Add(_bubble);
        if (!Linkable(_bubble))
            return links;
        for (int i = 0; i < links.Count; i++)
        {
            foreach (BubbleUnit other in bubbleList)
            {
                if (!links.Contains(other) && Linkable(other) && links[i].SameWith(other) && Touch(links[i], other))
                {
                    links.Add(other);
                }
            }
        }
        return links;
    }

    /// <summary>
    /// Item: clears every bubble on the board for its score.
    /// </summary>
    public void CleanAllBubble()
    {
        mSpawn.Clear();
        StartCoroutine(Cleaning(true));
    }

    /// <summary>
    /// Empties the board over a few frames without score.
    /// </summary>
    public void CleanGame()
    {
        mSpawn.Clear();
        StartCoroutine(Cleaning(false));
    }

    IEnumerator Cleaning(bool _score)
    {
        mCleaning = true;
        while (bubbleList.Count > 0)
        {
            List<BubbleUnit> some = bubbleList.GetRange(0, Mathf.Min(8, bubbleList.Count));
            if (_score)
                Pop(some);
            else
                Remove(some);
            yield return null;
        }
        mCleaning = false;
    }

    void RemoveAll()
    {
        mSpawn.Clear();
        Remove(new List<BubbleUnit>(bubbleList));
    }

    void Remove(List<BubbleUnit> _bubbles)
    {
        foreach (BubbleUnit bubble in _bubbles)
        {
            bubbleList.Remove(bubble);
            Destroy(bubble.gameObject);
        }
    }

    /// <summary>
    /// Clears the bubbles and scores them: to the board, the level and the challenge's counts.
    /// </summary>
    void Pop(List<BubbleUnit> _bubbles)
    {
        int gained = 0;
        foreach (BubbleUnit bubble in _bubbles)
        {
            gained += bubble.SingleScore;
            if (NBChallengeController.Instance != null)
            {
                // Challenge bubble IDs are the target type plus one.
                NBChallengeController.Instance.SetCurrentBubbleCount(bubble.ID - 1);
            }
        }
        score += gained;
        if (BD.Instance != null)
        {
            BD.Instance.CurrentScore += gained;
        }
        if (scoreTip != null && _bubbles.Count > 0)
        {
            BDScoreTip tip = Instantiate(scoreTip, transform);
            tip.transform.position = _bubbles[0].transform.position;
            tip.gameObject.SetActive(true);
            tip.Score = gained;
            Destroy(tip.gameObject, 1f);
        }
        Remove(_bubbles);
    }

    static bool Linkable(BubbleUnit _bubble)
    {
        return !(_bubble is StoneBubbleUnit) && !(_bubble is SpecialBubbleUnit);
    }

    static float Radius(BubbleUnit _bubble)
    {
        if (_bubble.bubCollider == null)
            return 28f;
        return _bubble.bubCollider.radius * Mathf.Abs(_bubble.transform.lossyScale.x);
    }

    /// <summary>
    /// Touching, with a little room for bubbles resting on each other.
    /// </summary>
    static bool Touch(BubbleUnit _a, BubbleUnit _b)
    {
        float reach = (Radius(_a) + Radius(_b)) * 1.08f;
        return (_a.transform.position - _b.transform.position).sqrMagnitude <= reach * reach;
    }

    static bool Touching(BubbleUnit _bubble, List<BubbleUnit> _group)
    {
        foreach (BubbleUnit other in _group)
        {
            if (Touch(_bubble, other))
                return true;
        }
        return false;
    }

    #endregion
}
