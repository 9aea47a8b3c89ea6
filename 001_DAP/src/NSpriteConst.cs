/// <summary>
/// Enums that configure sprites: actions, mirroring, mount space, look direction, and death,
/// lifetime and start modes. NSMirrType is a bit set with position 1, rotation 2 and scale 4, so
/// mtAll 7 combines all three.
/// </summary>
public enum NSActionType
{
    atNone = 0,
    atSelfDestroy = 1,
    atDestroyTarget = 2,
    atActiveTarget = 3,
    atDisactiveTarget = 4,
    atObjectCreate = 11,
    atMessageSend = 111,
}

public enum NSMirrType
{
    mtNone = 0,
    mtPositionSync = 1,
    mtRotaSync = 2,
    mtScaleSync = 4,
    mtAll = 7,
}

public enum NSPriteMountType
{
    smLocalOnly,
    smByParentSpace,
    smRefenceByParent,
    smInWorld,
}

public enum NSTranserLook
{
    tlNone,
    tlTransDir,
    tlAlwaysLookAt,
}

public enum NSpriteDeadMode
{
    dmNone = 0,
    dmDisactive = 1,
    dmDestroySprite = 5,
    dmDestroyGameobject = 6,
}

public enum NSpriteLiveMode
{
    lmByTime = 0,
    lmByDistance = 1,
    lmLiveForever = 9,
}

public enum NSpriteStartMode
{
    smNone = 0,
    smOnEachLive = 1,
    smOnEachDead = 2,
    smOnStart = 5,
    smOnDestroy = 6,
}
