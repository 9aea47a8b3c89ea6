/*
 * A quality value stored as a Count, with the level being the base-3 logarithm of Count, so adding
 * counts merges qualities.
 */
using System;
using UnityEngine;

[Serializable]
public struct BBubleQ
{
    public float Count;

    public float Quality
    {
        get { 
            // Counts below 1 are raised to 1 on read, so Quality is never negative.
            if( Count < 1f )
                Count = 1f; 

            return Mathf.Log( Count, 3f );
        }
        set { Count = Mathf.Pow( 3f, value ); }
    }

    public int Q
    {
        get { return Mathf.FloorToInt( Quality ); }
    }

    public float P
    {
        get { return Quality - Q; }
    }

    public override string ToString()
    {
        return string.Format( "{0}<size=12>{1}</size>", Q, Mathf.Floor( P * 10f ) );
    }

    /// <summary>
    /// Three level-2 values (Count 9 each) sum to 27, which is exactly level 3; two sum to 18,
    /// giving Q 2 and P about 0.63.
    /// </summary>
    public static BBubleQ operator +( BBubleQ A, BBubleQ B )
    {
        return new BBubleQ { Count = A.Count + B.Count };
    }

    public static BBubleQ operator +( BBubleQ A, float _q )
    {
        return new BBubleQ { Count = A.Count + Mathf.Pow( 3f, _q ) };
    }

    public static implicit operator BBubleQ( float _q )
    {
        return new BBubleQ { Quality = _q };
    }



}
