/*
 * Describes one bubble: its ID is split into a type (last digit) and a bType (remaining digits).
 * SetData reloads the score and sprite for a new ID, and SameWith judges matches by the static
 * CleanType rule that all bubbles share.
 */
using UnityEngine;
using UnityEngine.UI;

public class BBubble : MonoBehaviour
{
    public int ID;

    public int MaxLife = 1;
    public int hitCount = 1;

    public int SingleScore;

    public Image bubbleImage;

    public Text txQuality;
    public Image QualityPercent;
    

    public BBubleQ Q;

    public Vector2 EnqualityEFF = Vector2.one;

    public CircleCollider2D bubCollider;

    public bool canClean = true;

    protected Rigidbody2D _RIGI;

    void Awake()
    {
        _RIGI = GetComponent<Rigidbody2D>();
    }

    int type;

    public int Type { get { return type; } }

    int bType;
    public int BType { get { return bType; } }
    void Start()
    {
        // For example, ID 23 gives type 3 and bType 2; SetData repeats this split whenever the ID
        // changes.
        type = ID % 10;
        bType = ID / 10;
    }

    /// <summary>
    /// Any clean mode other than the three handled here never matches, and bctQuality compares only
    /// the whole quality level Q, ignoring the fraction.
    /// </summary>
    public bool SameWith( BBubble _other )
    {

        if( CleanType == BBubleCleanType.bctType )
        {
            return Type == _other.Type;
        }

        if( CleanType == BBubleCleanType.bctQuality )
        {
            return Q.Q == _other.Q.Q;
        }

        if( CleanType == BBubleCleanType.bctALL )
        {
            return Type == _other.Type && Q.Q == _other.Q.Q;
        }

        return false;
    }

    public virtual void SetData( int ID )
    {
        this.ID = ID;

        type = ID % 10;
        bType = ID / 10;

        canClean = true;

        SingleScore = BubbleData.Instance.GetSingleScore( ID );

        string resource = BubbleData.Instance.GetSpriteName( ID );
        Sprite t_sprite = SpriteManager.Instance.GetSprite( resource );

        bubbleImage.sprite = t_sprite;
    }


    /// <summary>
    /// Static, so changing it changes how matches are judged for every bubble at once.
    /// </summary>
    public static BBubleCleanType CleanType = BBubleCleanType.bctType;
    public static int CleanLinks = 3;
}
