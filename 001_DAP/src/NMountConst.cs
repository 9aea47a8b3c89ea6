/// <summary>
/// Enums naming attachment points: NMountType values go to IMountOwner.GetMount, EGMountPoint
/// values from 101 are the ByMap variants and 201 is the skeleton center, and EGMountRelation picks
/// world or child placement.
/// </summary>
public enum NMountType
{
    mtSelf = 0,
    mtFoot = 5,
    mtCenter = 6,
    mtShootAt = 7,
    mtLeftWeapon = 11,
    mtRightWeapon = 12,
    mtHead = 13,
    mtLeftSH = 14,
    mtRightSH = 15,
    mtShootFront = 21,
    mtHeadUp = 22,
    mtFace = 23,
    mtLHand = 24,
    mtRHand = 25,
    mtVing = 26,
    mtTail = 27,
    mtFocus = 81,
}

public enum EGMountPoint
{
    mpThisPostion = -1,
    mpFoot = 0,
    mpCenter = 1,
    mpHeader = 2,
    mpHand = 3,
    mpForword = 4,
    mpChest = 5,
    mpBack = 6,
    mpWeapon = 7,
    mpHouBei = 8,
    mpWeaponEdgeR = 9,
    mpWeaponEdgeL = 10,
    mpTargetPos = 21,
    mpTargetCenter = 22,
    mpRandPos = 51,
    mpFootByMap = 101,
    mpCenterByMap = 102,
    mpForwardByMap = 103,
    mpHeaderByMap = 104,
    mpHandByMap = 105,
    mpChestMap = 106,
    mpBackMap = 107,
    mpWeaponMap = 108,
    mpSkeletonCenter = 201,
}

public enum EGMountRelation
{
    mrWorld,
    mrChild,
}
