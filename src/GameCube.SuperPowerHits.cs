/*
 * Resolves what happens to one board tile when a special power, a bomb or a blast reaches it.
 * DestroyMeBySuperPower is the entry point. It tests the tile's kind in a fixed order and hands
 * each special kind to its own handler. Otherwise it peels one honey, cloud, web, spider or chain
 * layer before the tile itself is touched, and only a tile that nothing protects is marked pending
 * destruction and fires its power. The layered handlers share one pattern: return early when the
 * tile is not their kind or when CheckChainDestroy takes the hit, play an effect and a sound, then
 * either switch to a lower type with SetCubeType or report to GameEngine and destroy the object.
 */
using UnityEngine;
using System;
public partial class GameCube : MonoBehaviour {
    /// <summary>
    /// The order of the tests sets priority. Special objects are handled whole and return. Overlays
    /// take the hit before the tile under them. The trapped case comes next. Only a tile that
    /// passes every test reaches the pending-destroy steps at the end. normalMatchFlag is passed on
    /// only to the bowling, pan and bear handlers.
    /// </summary>
    public void DestroyMeBySuperPower(bool normalMatchFlag = false) {
        // This runs before every branch, so sniffing stops even for tiles that return early.
        StopSniff();
        if (IsEnemyCube())
        {
        DestroyMeEnemy();
        return;
        }
        if (IsPiggyCube())
        {
        DestroyMePiggy();
        return;
        }
        if (IsEggyCube())
        {
        DestroyMeEggy();
        return;
        }
        // A windmill tile returns here unchanged, so a power hit has no effect on it.
        if (IsWindmillCube())
        {
        return;
        }
        if (IsUFOCube())
        {
        DestroyMeUFO();
        return;
        }
        if (IsBallCube())
        {
        DestroyMeBall();
        return;
        }
        if (IsSailBoatCube())
        {
        DestroyMeSailBoat(-1);
        return;
        }
        if (IsDartsCube())
        {
        DestroyMeDarts();
        return;
        }
        if (IsTwoLightCube())
        {
        DestroyMeTwoLight();
        return;
        }
        if (IsBugCube())
        {
        DestroyMeBug();
        return;
        }
        if (IsPigCube())
        {
        DestoryMePig(true);
        return;
        }
        if (IsMushroomCube())
        {
        DestroyMeMushroom();
        return;
        }
        if (IsFoamCube())
        {
        DestroyMeFoam();
        return;
        }
        if (IsFoamCubeFix())
        {
        DestroyMeFoamFix();
        return;
        }
        if (IsCloudWallCube())
        {
        DestroyMeCloudWall();
        return;
        }
        if (IsPumpkinCube())
        {
        DestroyMePumpkin();
        return;
        }
        if (IsHoneyPotCube())
        {
        DestroyMeHoneyPot();
        return;
        }
        if (IsCandyBoxCube())
        {
        DestroyMeCandyBox();
        return;
        }
        if (IsMusked())
        {
        DestroyMeMusk();
        return;
        }
        if (IsCandyPotCube())
        {
        DestroyMeCandyPot();
        return;
        }
        if (IsDriftingBottleCube())
        {
        DestroyMeDriftingBottle(-1);
        return;
        }
        if (IsFireCube())
        {
        DestroyMeFire();
        return;
        }
        if (IsHatCube())
        {
        DestroyMeHat();
        return;
        }
        if (IsFlowerCube())
        {
        DestroyMeFlower();
        return;
        }
        if (IsIceHeartCube())
        {
        DestroyMeIceHeart();
        return;
        }
        if (IsAXCube())
        {
        DestroyMeAx(-1);
        return;
        }
        if (IsWasherCube())
        {
        DestroyMeWasher();
        return;
        }
        if (IsEggyPotCube())
        {
        DestroyMeEggyPot();
        return;
        }
        if (IsBowlingCubeAll())
        {
        DestroyMeBowling(normalMatchFlag);
        return;
        }
        if (IsPanCubeAll())
        {
        DestroyMePan(normalMatchFlag);
        return;
        }
        if (IsBearCubeAll())
        {
        DestroyMeBear(normalMatchFlag);
        return;
        }
        if (IsBallSpotCube())
        {
        DestroyMeBallSpot();
        return;
        }
        if (IsCrossBowCube())
        {
        DestroyMeCrossBow();
        return;
        }
        if (IsCarriageCube())
        {
        DestroyMeCarriage(-1);
        return;
        }
        if (IsSnowMonsterCube())
        {
        DestroyMeSnowMonster();
        return;
        }
        if (IsSpreadIceSourceCube())
        {
        DestroyMeSpreadIceSource();
        return;
        }
        if (IsSoapCube())
        {
        DestroyMeSoap();
        return;
        }
        if (IsEggCube())
        {
        DestroyMeEgg();
        return;
        }
        // Honey is a single-layer overlay. One hit removes it, reports the tile as unchained and
        // launches a gather bullet with a honey sprite toward the goal banner.
        if (IsChainHoney())
        {
        HaveDestroyed = true;
        DisableChain();
        SetSelectedType(0);
        Selected = false;
        GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
        MusicManager.GetInstance().PlaySE(45, 100, 4);
        // The bullet is parented to the tile's grandparent and placed at the tile's world
        // position, 0.1 closer on z so it draws in front of the tile.
        GameObject newbullet = (GameObject)Instantiate(GatherBulletPrefab);
        newbullet.transform.parent = transform.parent.parent;
        newbullet.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z - 0.1f);
        newbullet.name = "HoneyBullet";
        newbullet.transform.localScale = new Vector3(1,1,1);
        // GameEngine keeps a running count of gather bullets in flight, and this launch adds one
        // to it.
        GameEngine.GetInstance().FlyingGatherBulletNum++;
        GatherBullet bullet;
        UISprite uiSprite = newbullet.transform.FindChild("s").GetComponent(typeof(UISprite)) as UISprite;
        uiSprite.spriteName = "CubeHoneyGather";
        uiSprite.depth = 50;
        // Slots are tried in order 1 to 4, and the first whose gather type is 86 becomes the
        // target. For example, if 86 is set only in slot 3, slots 1 and 2 fail and the bullet
        // flies to _gatherFruit3.
        if(StageManager.GetInstance().GetGatherType(1) == 86)
        {
            bullet = newbullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
            bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit1.transform;
            bullet.cubeType = 86;
        }else if(StageManager.GetInstance().GetGatherType(2) == 86)
        {
            bullet = newbullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
            bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit2.transform;
            bullet.cubeType = 86;
        }else if(StageManager.GetInstance().GetGatherType(3) == 86)
        {
            bullet = newbullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
            bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit3.transform;
            bullet.cubeType = 86;
        }else if(StageManager.GetInstance().GetGatherType(4) == 86)
        {
            bullet = newbullet.GetComponent(typeof(GatherBullet)) as GatherBullet;
            bullet.targetTransform = GameTopBannerView.GetInstance()._gatherFruit4.transform;
            bullet.cubeType = 86;
        }
        // Both match flags are cleared only in the branches that remove an overlay completely. The
        // branches that peel a single layer leave them as they were.
        MatchRowFlag = false;
        MatchColumFlag = false;
        return;
        }
        // Cloud1 is the last cloud layer. This hit removes the cloud, reports the tile as
        // unchained and plays a burst that stays parented to the tile at local z -30.
        if (IsChainCloud1())
        {
        HaveDestroyed = true;
        DisableChain();
        SetSelectedType(0);
        Selected = false;
        GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
        MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
        GameObject cloudBoomObj = (GameObject)Instantiate(cloudDestroyPrefab);
        cloudBoomObj.transform.parent = transform;
        cloudBoomObj.transform.localPosition = new Vector3(0,0,-30);
        cloudBoomObj.transform.localScale = new Vector3(1,1,1);
        MatchRowFlag = false;
        MatchColumFlag = false;
        return;
        }
        // Cloud2 drops to Cloud1 and the tile stays chained. No unchain notification is sent, and
        // the match flags are left alone.
        if (IsChainCloud2())
        {
        EnableChainCloud1();
        SetSelectedType(0);
        Selected = false;
        MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
        GameObject cloudBoomObj = (GameObject)Instantiate(cloudDestroyPrefab);
        cloudBoomObj.transform.parent = transform;
        cloudBoomObj.transform.localPosition = new Vector3(0,0,-30);
        cloudBoomObj.transform.localScale = new Vector3(1,1,1);
        return;
        }
        // Cloud3 drops to Cloud2 in the same way, so a Cloud3 tile needs three hits before it is
        // unchained.
        if (IsChainCloud3())
        {
        EnableChainCloud2();
        SetSelectedType(0);
        Selected = false;
        MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
        GameObject cloudBoomObj = (GameObject)Instantiate(cloudDestroyPrefab);
        cloudBoomObj.transform.parent = transform;
        cloudBoomObj.transform.localPosition = new Vector3(0,0,-30);
        cloudBoomObj.transform.localScale = new Vector3(1,1,1);
        return;
        }
        // A web is removed in one hit, unlike the layered chains below.
        if (IsChainSpiderNet())
        {
        HaveDestroyed = true;
        DisableChain();
        SetSelectedType(0);
        Selected = false;
        GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
        GameObject netdestroyObj = (GameObject)Instantiate(spiderNetDestroyPrefab);
        netdestroyObj.transform.parent = transform;
        netdestroyObj.transform.localPosition = new Vector3(0,0,-30);
        netdestroyObj.transform.localScale = new Vector3(1,1,1);
        // Parenting to the tile first places the effect at local (0,0,-30). Reparenting to the
        // tile's parent keeps that world position in Unity, and the effect no longer moves with
        // the tile.
        netdestroyObj.transform.parent = transform.parent;
        // A power riding on the tile moves to the shared power panel, its z is set to 0 and it
        // flies to a random fruit. The reference is then cleared so the same object cannot be
        // launched a second time.
        if(_cubePowerObj != null)
        {
            _cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
            _cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y,0);
            CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
            cps.FlyToRandomFruit();
            _cubePowerObj = null;
        }
        MatchRowFlag = false;
        MatchColumFlag = false;
        return;
        }
        // Every hit marks the tile destroyed and adds one to SpiderLife, but the spider is removed
        // only once SpiderLife reaches SpiderMaxLive. For example, with SpiderMaxLive 3 and
        // SpiderLife 0, the first two hits only set SpiderDestroyed and the third hit clears the
        // spider.
        if (IsChainSpider())
        {
        HaveDestroyed = true;
        SpiderLife = SpiderLife + 1;
        if(SpiderLife >= SpiderMaxLive)
        {
        DisableChain();
        // The front and back spider children are looked up by name and destroyed only if present,
        // so a tile missing either one does not throw.
        if(transform.FindChild("SpiderChainF") != null)
        {
        GameObject goSpiderF = transform.FindChild("SpiderChainF").gameObject;
        Destroy(goSpiderF);
        }
        if(transform.FindChild("SpiderChainB") != null)
        {
        GameObject goSpiderB = transform.FindChild("SpiderChainB").gameObject;
        Destroy(goSpiderB);
        }
        SetSelectedType(0);
        Selected = false;
        GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
        GameObject spiderdestroyObj = (GameObject)Instantiate(spiderDestroyPrefab);
        spiderdestroyObj.transform.parent = transform;
        spiderdestroyObj.transform.localPosition = new Vector3(0,0,-30);
        spiderdestroyObj.transform.localScale = new Vector3(1,1,1);
        spiderdestroyObj.transform.parent = transform.parent;
        if(_cubePowerObj != null)
        {
        _cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
        _cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y,0);
        CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
        cps.FlyToRandomFruit();
        _cubePowerObj = null;
        }
        MatchRowFlag = false;
        MatchColumFlag = false;
        }else{
        SpiderDestroyed = true;
        }
        return;
        }
        // Chain1 is the innermost chain layer. This hit removes the chain, reports the tile as
        // unchained, plays the chain-break effect and sound, and releases any power.
        if (IsChain1())
        {
        HaveDestroyed = true;
        DisableChain();
        SetSelectedType(0);
        Selected = false;
        GameEngine.GetInstance().NotifyCubeNChained(_xCo, _yCo, _type, gameObject);
        GameObject destroyObj = (GameObject)Instantiate(chainDestroyPrefab);
        destroyObj.transform.parent = transform;
        destroyObj.transform.localPosition = new Vector3(0,0,-30);
        destroyObj.transform.localScale = new Vector3(1,1,1);
        destroyObj.transform.parent = transform.parent;
        MusicManager.GetInstance().PlaySE(16, POWER_TIPS_FRAME_COUNT, 2);
        if(_cubePowerObj != null)
        {
        _cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
        _cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y,0);
        CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
        cps.FlyToRandomFruit();
        _cubePowerObj = null;
        }
        MatchRowFlag = false;
        MatchColumFlag = false;
        return;
        }
        // Chain2 through Chain5 each drop exactly one level (Chain5 to Chain4 and so on down), and
        // the tile stays chained. The power object still leaves on any chain hit, so a chained
        // tile gives up its power on the first blow.
        if (IsChain2())
        {
        EnableChain1();
        SetSelectedType(0);
        Selected = false;
        GameObject destroyObj = (GameObject)Instantiate(chainDestroyPrefab);
        destroyObj.transform.parent = transform;
        destroyObj.transform.localPosition = new Vector3(0,0,-30);
        destroyObj.transform.localScale = new Vector3(1,1,1);
        destroyObj.transform.parent = transform.parent;
        MusicManager.GetInstance().PlaySE(16, POWER_TIPS_FRAME_COUNT, 2);
        if(_cubePowerObj != null)
        {
        _cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
        _cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y,0);
        CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
        cps.FlyToRandomFruit();
        _cubePowerObj = null;
        }
        return;
        }
        if (IsChain3())
        {
        EnableChain2();
        SetSelectedType(0);
        Selected = false;
        GameObject destroyObj = (GameObject)Instantiate(chainDestroyPrefab);
        destroyObj.transform.parent = transform;
        destroyObj.transform.localPosition = new Vector3(0,0,-30);
        destroyObj.transform.localScale = new Vector3(1,1,1);
        destroyObj.transform.parent = transform.parent;
        MusicManager.GetInstance().PlaySE(16, POWER_TIPS_FRAME_COUNT, 2);
        if(_cubePowerObj != null)
        {
        _cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
        _cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y,0);
        CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
        cps.FlyToRandomFruit();
        _cubePowerObj = null;
        }
        return;
        }
        if (IsChain4())
        {
        EnableChain3();
        SetSelectedType(0);
        Selected = false;
        GameObject destroyObj = (GameObject)Instantiate(chainDestroyPrefab);
        destroyObj.transform.parent = transform;
        destroyObj.transform.localPosition = new Vector3(0,0,-30);
        destroyObj.transform.localScale = new Vector3(1,1,1);
        destroyObj.transform.parent = transform.parent;
        MusicManager.GetInstance().PlaySE(16, POWER_TIPS_FRAME_COUNT, 2);
        if(_cubePowerObj != null)
        {
        _cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
        _cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y,0);
        CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
        cps.FlyToRandomFruit();
        _cubePowerObj = null;
        }
        return;
        }
        if (IsChain5()) {
        EnableChain4();
        SetSelectedType(0);
        Selected = false;
        GameObject destroyObj = (GameObject)Instantiate(chainDestroyPrefab);
        destroyObj.transform.parent = transform;
        destroyObj.transform.localPosition = new Vector3(0,0,-30);
        destroyObj.transform.localScale = new Vector3(1,1,1);
        destroyObj.transform.parent = transform.parent;
        MusicManager.GetInstance().PlaySE(16, POWER_TIPS_FRAME_COUNT, 2);
        if(_cubePowerObj != null)
        {
        _cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
        _cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y,0);
        CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
        cps.FlyToRandomFruit();
        _cubePowerObj = null;
        }
        return;
        }
        // TrappedCredit rises by 6 on every hit. The tile is released and reported to GameEngine
        // only when it is also selected, in which case its selection is cleared and its power is
        // sent off.
        if (Trapped)
        {
        if (Selected) {
        SetSelectedType(0);
        _selected = false;
        // The current type is applied again after the selection is cleared, so the tile is redrawn
        // in its unselected form.
        SetCubeType (_type, false);
        // _lastCOX and _lastCOY are passed along with the current coordinates, as they are in the
        // other removal notifications in this class.
        GameEngine.GetInstance().NotifyTrappedCubeDestroyed(_xCo, _yCo, this, _lastCOX, _lastCOY);
        if(_cubePowerObj != null)
        {
        _cubePowerObj.transform.parent = GameEngine.GetInstance()._powerPanel.transform;
        _cubePowerObj.transform.localPosition = new Vector3(_cubePowerObj.transform.localPosition.x, _cubePowerObj.transform.localPosition.y,0);
        CubePowerScript cps = _cubePowerObj.GetComponent(typeof(CubePowerScript)) as CubePowerScript;
        cps.FlyToRandomFruit();
        _cubePowerObj = null;
        }
        }
        TrappedCredit = TrappedCredit + 6;
        return;
        }
        // A tile already pending destruction ignores further hits, so overlapping blasts run the
        // steps below only once.
        if (_pendingDestroy)
        {
        return;
        }
        // The delay and the frame counter both restart at zero, and lastPosition records where the
        // tile sat when the hit arrived.
        _delayFrames = 0;
        _selected = true;
        SetCubeTypeSelected(_type);
        _pendingDestroy = true;
        lastPosition = transform.localPosition;
        _pendingDestroyFrameCount = 0;
        SniffDestroyJump();
        // InvokePower runs last, after _pendingDestroy is set. Any call that reaches this tile
        // again while the power resolves returns at the guard above.
        InvokePower();
    }
    
    /// <summary>
    /// This is the path for ordinary destruction. It clears HaveDestroyedByPower so a flag left by
    /// an earlier power hit does not carry into this DestroyMe call, then passes on the frame
    /// delay.
    /// </summary>
    public void DestroyMeNormal(int delayFrames = 0){
        if(HaveDestroyedByPower)
        {
            HaveDestroyedByPower = false;
        }
        DestroyMe(delayFrames, true);
    }
    
    /// <summary>
    /// The blast effect becomes a sibling of the tile at the tile's local x and y, 30 units closer
    /// on z. It stays in place whatever happens to the tile afterwards.
    /// </summary>
    private void PlayBombEffect(){
        GameObject destroyObj = (GameObject)Instantiate(bombEffectPrefab);
        destroyObj.transform.parent = transform.parent;
        destroyObj.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z-30);
        destroyObj.transform.localScale = new Vector3(1,1,1);
    }

    /// <summary>
    /// Unlike the bomb effect, this one stays a child of the tile at local z -10, so it follows the
    /// tile and is destroyed along with it.
    /// </summary>
    private void PlayMuskDestroyEffect() {
        GameObject destroyObj = (GameObject)Instantiate(muskDestroyPrefab);
        destroyObj.transform.parent = transform;
        destroyObj.transform.localPosition = new Vector3(0,0,-10);
        destroyObj.transform.localScale = new Vector3(1,1,1);
    }

    /// <summary>
    /// Passing checkChain as false skips the chain test, so the bomb goes off even on a chained
    /// tile. Every case plays the blast, reports the bomb to GameEngine and removes the bomb before
    /// changing the tile's type.
    /// </summary>
    public void DestroyMeBomb(bool checkChain = true) {
        if(!IsBombCube())
        {
        return;
        }
        if(checkChain && 
        CheckChainDestroy())
        {
        return;
        }
        switch(_type)
        {
        // This is a plain bomb. The tile becomes type 27, and GameEngine is told of the change
        // through the no-check notification.
        case 111:
        PlayBombEffect();
        GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
        DisableBomb();
        SetCubeType(27, false);
        GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
        break;
        // The tile becomes type 27, gets a chain layer from the switch below, and is then reported
        // as a type change.
        case 136:
        PlayBombEffect();
        GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
        DisableBomb();
        SetCubeType(27, false);
        int randomVar = UnityEngine.Random.Range(1, 2);
        switch(randomVar)
        {
        case 1:
            EnableChain1();
            break;
        case 2:
            EnableChain2();
            break;
        case 3:
            EnableChain3();
            break;
        case 4:
            EnableChain4();
            break;
        case 5:
            EnableChain5();
            break;
        }
        GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
        break;
        // This case works like 136 but adds a cloud layer instead of a chain.
        case 161:
        PlayBombEffect();
        GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
        DisableBomb();
        SetCubeType(27, false);
        int randomVar1 = UnityEngine.Random.Range(1, 2);
        switch(randomVar1)
        {
        case 1:
            EnableChainCloud1();
            break;
        case 2:
            EnableChainCloud2();
            break;
        case 3:
            EnableChainCloud3();
            break;
        }
        GameEngine.GetInstance().NotifyCubeTypeChangedNoCheck(_xCo, _yCo, _type, this);
        break;
        // This bomb skips type 27 and becomes type 8, the type DestroyMeMushroom gives a Mushroom2
        // when it loses a level. It gets OutputNum 1 and is reported as a new mushroom rather than
        // as a type change.
        case 186:
        PlayBombEffect();
        GameEngine.GetInstance().NotifyBombAt(_xCo, _yCo, _type, this);
        DisableBomb();
        int randomVar2 = UnityEngine.Random.Range(1, 2);
        switch(randomVar2)
        {
        case 1:
            SetCubeType(8, false);
            OutputNum = 1;
            break;
        case 2:
            SetCubeType(9, false);
            OutputNum = 1;
            break;
        case 3:
            SetCubeType(10, false);
            OutputNum = 1;
            break;
        case 4:
            SetCubeType(11, false);
            OutputNum = 1;
            break;
        case 5:
            SetCubeType(12, false);
            OutputNum = 1;
            break;
        }
        GameEngine.GetInstance().NotifyCubeChangeToMushroom(_xCo, _yCo, gameObject);
        break;
        }
    }
    
    /// <summary>
    /// A mushroom loses one level per hit and is removed at level 1. A chain on the tile absorbs
    /// the hit first.
    /// </summary>
    public void DestroyMeMushroom() {
        if(!IsMushroomCube())
        {
        return;
        }
        if(CheckChainDestroy())
        {
        return;
        }
        // The effect and sound play before the level tests, so every hit plays them, including the
        // final one.
        GameEngine.GetInstance().PlayMushroomDowngradeEffect1(transform.position);
        MusicManager.GetInstance().PlaySE(21, POWER_TIPS_FRAME_COUNT, 2);
        // Each level maps to a fixed lower type: 5 becomes 11, 4 becomes 10, 3 becomes 9 and 2
        // becomes 8. Each branch returns, so only one step is taken per hit.
        if(IsMushroom5())
        {
        SetCubeType(11, false);
        return;
        }
        if(IsMushroom4())
        {
        SetCubeType(10, false);
        return;
        }
        if(IsMushroom3())
        {
        SetCubeType(9, false);
        return;
        }
        if(IsMushroom2())
        {
        SetCubeType(8, false);
        return;
        }
        if(IsMushroom1())
        {
        // Level 1 is removed. The removal is reported with both the current and the last
        // coordinates, then the object is destroyed and the goal banner is refreshed.
        GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
        Destroy(gameObject);
        GameTopBannerView.GetInstance().UpdateTargetObj();
        }
    }

    /// <summary>
    /// Foam loses one level per hit. On its last level it either becomes a gather bullet or plays
    /// its break effect.
    /// </summary>
    public void DestroyMeFoam() {
        if(!IsFoamCube())
        {
        return;
        }
        if(CheckChainDestroy())
        {
        return;
        }
        MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
        // Levels 2 to 6 drop by one through _type-1, so the levels of each foam kind must have
        // consecutive type ids. For example, a level-3 foam of type t becomes t-1, and t-1 must be
        // that kind's level-2 type.
        if(IsFoamCubeLevel6() || IsFoamCubeLevel5() || IsFoamCubeLevel4() || IsFoamCubeLevel3() || IsFoamCubeLevel2())
        {
        SetCubeType(_type-1, false);
        // These kind tests run after SetCubeType, so they see the lowered type when choosing the
        // effect index.
        if(IsFoamCube1())
        {
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 1);
        }
        if(IsFoamCube2())
        {
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 2);
        }
        if(IsFoamCube3())
        {
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 3);
        }
        if(IsFoamCube4())
        {
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 4);
        }
        if(IsFoamCube5())
        {
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 5);
        }
        if(IsFoamCube6())
        {
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 6);
        }
        }else if(IsFoamCubeLevel1())
        {
        // Foam uses the same removal notification as mushrooms. Unity defers Destroy until the end
        // of the frame, so transform.position is still valid for the bullet or effect below.
        GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
        Destroy(gameObject);
        if(IsFoamCube1())
        {
        // When the stage gathers foam, a bullet flies to the counter instead of the plain break
        // effect. The index passed is 1 to 6 by kind, or 0 for normal foam.
        if(StageManager.GetInstance().IsGatherFoam())
        {
        GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 1);
        }else{
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 1);
        }
        }else if(IsFoamCube2())
        {
        if(StageManager.GetInstance().IsGatherFoam())
        {
        GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 2);
        }else{
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 2);
        }
        }else if(IsFoamCube3())
        {
        if(StageManager.GetInstance().IsGatherFoam())
        {
        GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 3);
        }else{
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 3);
        }
        }else if(IsFoamCube4())
        {
        if(StageManager.GetInstance().IsGatherFoam())
        {
        GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 4);
        }else{
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 4);
        }
        }else if(IsFoamCube5())
        {
        if(StageManager.GetInstance().IsGatherFoam())
        {
        GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 5);
        }else{
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 5);
        }
        }else if(IsFoamCube6())
        {
        if(StageManager.GetInstance().IsGatherFoam())
        {
        GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 6);
        }else{
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 6);
        }
        }else if(IsFoamCubeNormal())
        {
        if(StageManager.GetInstance().IsGatherFoam())
        {
        GameEngine.GetInstance().BirthAFoamBulletRandom(_xCo, _yCo, transform.position, 0);
        }else{
        GameEngine.GetInstance().PlayFoamDestroyEffect(transform.position, 0);
        }
        }
        }
    }

    /// <summary>
    /// Fixed foam has two levels. A Fix_2 becomes type 702, and a Fix_1 is removed.
    /// </summary>
    public void DestroyMeFoamFix() {
        if(!IsFoamCubeFix())
        {
        return;
        }
        if(CheckChainDestroy())
        {
        return;
        }
        if(IsFoamCube_Fix_2())
        {
        SetCubeType(702, false);
        GameEngine.GetInstance().PlayFoamFixDowngradeEffect(transform.position);
        }
        else if(IsFoamCube_Fix_1())
        {
        GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
        Destroy(gameObject);
        // The stage setting decides whether the removed foam becomes a gather bullet or just plays
        // its break effect.
        if(StageManager.GetInstance().IsGatherFoamFix())
        {
        GameEngine.GetInstance().BirthAFoamFixBulletRandom(_xCo, _yCo, transform.position);
        }else{
        GameEngine.GetInstance().PlayFoamFixDestroyEffect(transform.position);
        }
        }
    }

    /// <summary>
    /// Musk loses one level per hit. The spread-ice form is cleared in a single hit, and the tile
    /// is reported as unmusked only when the last level goes.
    /// </summary>
    public void DestroyMeMusk() {
        if(!IsMusked())
        {
        return;
        }
        if(CheckChainDestroy())
        {
        return;
        }
        // Spread-ice musk is handled before the layered forms, with its own sound and effect, and
        // is removed in one hit. The return skips the level steps below.
        if(IsMuskSpreadIce())
        {
        MusicManager.GetInstance().PlaySE(52, POWER_TIPS_FRAME_COUNT, 4);
        GameEngine.GetInstance().PlaySpreadIceBreakEffect(transform.position);
        DisableMuskSpreadIce();
        GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
        return;
        }
        // As with mushrooms, the effect and sound play before the level tests, so every layered
        // hit plays them.
        PlayMuskDestroyEffect();
        MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
        // Levels step from 3 to 2 to 1 and then removal. The DMusk form drops straight to Musk1,
        // so it needs two hits in total.
        if(IsMusk3())
        {
        EnableMusk2();
        }else if(IsMusk2())
        {
        EnableMusk1();
        }else if(IsMusk1())
        {
        DisableMusk();
        GameEngine.GetInstance().NotifyCubeNMusked(_xCo, _yCo, this);
        GameTopBannerView.GetInstance().UpdateTargetObj();
        }else if(IsDMusk())
        {
        EnableMusk1();
        }
    }

    /// <summary>
    /// A cloud wall steps down 3 to type 97, then 2 to type 96, and level 1 is removed through the
    /// mushroom removal notification.
    /// </summary>
    public void DestroyMeCloudWall() {
        if(!IsCloudWallCube())
        {
        return;
        }
        if(CheckChainDestroy())
        {
        return;
        }
        // The burst is parented to the tile to place it, then moved to the tile's parent so it
        // outlives the tile when level 1 is destroyed.
        GameObject cloudBoomObj = (GameObject)Instantiate(cloudDestroyPrefab);
        cloudBoomObj.transform.parent = transform;
        cloudBoomObj.transform.localPosition = new Vector3(0,0,-30);
        cloudBoomObj.transform.localScale = new Vector3(1,1,1);
        cloudBoomObj.transform.parent = transform.parent;
        MusicManager.GetInstance().PlaySE(45, POWER_TIPS_FRAME_COUNT, 4);
        if(IsCloudWall3())
        {
        SetCubeType(97, false);
        }else if(IsCloudWall2())
        {
        SetCubeType(96, false);
        }else if(IsCloudWall1())
        {
        GameEngine.GetInstance().NotifyMushroomDestroyed(_xCo, _yCo, gameObject, _lastCOX, _lastCOY);
        Destroy(gameObject);
        }
    }
    /// <summary>
    /// The washer has no chain test and is never destroyed here. Each hit only advances its level.
    /// </summary>
    public void DestroyMeWasher() {
        if(!IsWasherCube())
        {
        return;
        }
        // _washerLevel counts in a cycle. A hit that takes it past 3 resets it to 1 and calls
        // BirthMudRandom with the tile's coordinates. For example, 3 becomes 4 and resets to 1
        // with mud; after that, 1 to 2, 2 to 3, and the third hit spawns mud again.
        _washerLevel++;
        if(_washerLevel > 3)
        {
        _washerLevel = 1;
        GameEngine.GetInstance().BirthMudRandom(_xCo,_yCo);
        }
    }

}
