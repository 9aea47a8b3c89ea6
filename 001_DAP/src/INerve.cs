/*
 * Contract for objects that handle NNInfo messages and register themselves through ReigistNerve.
 */
using UnityEngine;

public interface INerve
{
    GameObject NerveGO { get; }

    bool NerveLiving { get; }

    void HandleInfo(NNInfo info);

    void ReigistNerve();
}
