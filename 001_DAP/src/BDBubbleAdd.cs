/*
 * Adds N bubbles every D seconds while the game is in gsGaming; BD calls Reset with the current
 * level's values at each level start.
 */
using UnityEngine;

public class BDBubbleAdd : MonoBehaviour {

    public int D;
    public int N;
    private float _passed = 0;

    // Use this for initialization
    void Start () {
		
	}

    public BDBubbleAdd Reset(int _d, int _n)
    {
        // The interval is at least 2 seconds.
        D = Mathf.Max(2, _d);
        N = _n;
        _passed = 0f;
        return this;
    }

    public BDBubbleAdd Execute()
    {
        BubbleManager.Instance.AddBubble(N);
        return this;
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        if (BD.GameState == BD.NBGameState.gsGaming)
        {
            _passed += Time.fixedDeltaTime;
            // Adds only while the count is below 88 − N, so one batch cannot push the board past
            // 88; with N = 5 it adds only below 83.
            if (_passed >= D && BubbleManager.Instance.BubbleCount < (88 - N))
            {
                
                Execute();
                _passed = 0;
            }
        }
	}
}
