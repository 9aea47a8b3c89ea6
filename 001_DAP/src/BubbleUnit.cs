/*
 * A clickable bubble that plays a click sound and passes itself to BubbleManager.Clean, from a
 * mouse press or from CleanSelf, when the manager allows clicks and canClean is set.
 */
using UnityEngine;


public class BubbleUnit : BBubble
{
    public enum NBBubbleMode
    {
        bmNormal,
        bmChallenge,
    }

    protected BubbleUnit.NBBubbleMode bmode;

    public void SetMode( BubbleUnit.NBBubbleMode _mode )
    {
        bmode = _mode;
    }

    public bool CanBeClick
    {
        get { return BubbleManager.Instance.isCanClick; }
    }

    void OnMouseDown()
    {
        if( !CanBeClick || !canClean )
            return;

        AudioManager.Instance.Play( "ClickBubble" );

        BubbleManager.Instance.Clean( this );

    }

    public void CleanSelf()
    {
        if( !CanBeClick || !canClean )
            return;
        AudioManager.Instance.Play( "ClickBubble" );
        BubbleManager.Instance.Clean( this );
    }

    public virtual void Punch( float _force )
    {
        // The force always points along (1,1), so the sign of _force picks the diagonal direction.
        if( _RIGI != null ) 
		    _RIGI.AddForce( Vector2.one * _force );
    }

    public virtual void ReduceHitCount()
    {
        hitCount--;
    }

}
