/*
 * Fills the background panel with decorative pieces for each board cell, asking the StageManager
 * singleton which pieces cell (i, j) needs. Row i maps to local y = i * tileHeight and column j to
 * local x = j * tileWidth, and edge pieces are shifted by half a tile so they sit on a cell's
 * border. Most pieces are cloned from cubeBackgroundPrefab, scaled to one tile and given a
 * UISprite name and depth, while swirl markers and sand tiles come from their own prefabs. Every
 * created object is parented to _backgroundPanel, and most are also stored in per-kind arrays
 * indexed [i, j], which must already hold at least row by colum entries before the call.
 */
using UnityEngine;

public partial class GameEngine : UnityEngine.MonoBehaviour {

    /// <summary>
    /// Visits every cell once and, for each layout flag the stage reports, clones and places one
    /// piece. No existing piece is destroyed or checked for first, so each call adds a full new set
    /// under _backgroundPanel and overwrites the array entries for the cells it touches. Flags are
    /// tested independently with no else branches, so one cell may receive several pieces.
    /// </summary>
    private void GenerateGameFrameBackground() {  
        // i runs over rows and becomes the vertical coordinate, and j runs over columns (colum)
        // and becomes the horizontal one. Each [i, j] array must span row by colum, or the writes
        // below throw IndexOutOfRangeException.
        for(int i = 0; i < row; i ++) {  
            for(int j = 0; j < colum; j ++) {  
                // Both are shared by every block in this cell, and each block assigns them before
                // reading them, so nothing carries over between blocks.
                UISprite sprite;  
                GameObject obj;  
                // The bottom-border variants differ only in sprite name. The '-A' names are used
                // for the bottom edge, and the same names without the suffix are used for the
                // right edge further down.
                if(StageManager.GetInstance().BackgroundFrameBorderBottom1(i, j))  
                {  
                    // Instantiate returns Object, so the clone is cast back to GameObject. It is
                    // created unparented and attached to the panel two lines later.
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    // All five bottom variants write this same slot. If the stage reports more
                    // than one for a cell, the slot keeps the last one created, and the earlier
                    // ones stay in the scene under the panel.
                    _backgroundFrameBorderBottom[i, j] = obj;  
                    // Parenting comes before localScale and localPosition so that both are taken
                    // in the panel's space. In the other order they would be relative to the scene
                    // root and change when the parent was set.
                    obj.transform.parent = _backgroundPanel.transform;  
                    // The prefab's sprite is stretched to exactly one tile through the transform
                    // scale, and z stays 1.
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    // The piece sits on the cell's lower edge, half a tile below the cell centre.
                    // With tileWidth 80 and tileHeight 80, cell (2, 3) puts the border at x = 240,
                    // y = 160 - 40 = 120.
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight - tileHeight/2, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                    // typeof plus as yields null if the prefab has no UISprite, and the next line
                    // would then throw, so cubeBackgroundPrefab must carry a UISprite.
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorder1-A"; 
                    // 82 is the highest depth used here, so in NGUI's depth order borders draw
                    // over colour masks (80), arrows (11) and sand (8) within the panel.
                    sprite.depth = 82; 
                } 
                 
                if(StageManager.GetInstance().BackgroundFrameBorderBottom2(i, j))  
                {  
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    _backgroundFrameBorderBottom[i, j] = obj;  
                    obj.transform.parent = _backgroundPanel.transform;  
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight - tileHeight/2, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorder2-A";  
                    sprite.depth = 82;  
                } 
                 
                if(StageManager.GetInstance().BackgroundFrameBorderBottom3(i, j))  
                {  
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    _backgroundFrameBorderBottom[i, j] = obj;  
                    obj.transform.parent = _backgroundPanel.transform;  
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight - tileHeight/2, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorder3-A";  
                    sprite.depth = 82;  
                } 
                 
                if(StageManager.GetInstance().BackgroundFrameBorderBottom4(i, j)) 
                {  
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    _backgroundFrameBorderBottom[i, j] = obj;  
                    obj.transform.parent = _backgroundPanel.transform;  
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight - tileHeight/2, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                   sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorder4-A";  
                    sprite.depth = 82;  
                } 
                 
                // The Fix variant is one more independent check with its own sprite. It uses the
                // same slot and position as the numbered variants.
                if(StageManager.GetInstance().BackgroundFrameBorderBottomFix(i, j))  
                {  
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    _backgroundFrameBorderBottom[i, j] = obj;  
                    obj.transform.parent = _backgroundPanel.transform;  
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight - tileHeight/2, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorderFix-A";  
                    sprite.depth = 82;  
                } 
                 
                // Right-edge variants use the unsuffixed sprite names and their own array,
                // _backgroundFrameBorderRight, so a cell can hold a bottom border and a right
                // border at once.
                if(StageManager.GetInstance().BackgroundFrameBorderRight1(i, j))  
                {  
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    _backgroundFrameBorderRight[i, j] = obj;  
                    obj.transform.parent = _backgroundPanel.transform;  
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    // The piece is shifted half a tile right to sit on the cell's right edge. With
                    // the numbers above, cell (2, 3) gives x = 240 + 40 = 280, y = 160.
                    obj.transform.localPosition = new Vector3(j  * tileWidth + tileWidth/2, i  * tileHeight, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorder1";  
                    sprite.depth = 82;  
                } 
                 
                if(StageManager.GetInstance().BackgroundFrameBorderRight2(i, j))  
                {  
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    _backgroundFrameBorderRight[i, j] = obj;  
                    obj.transform.parent = _backgroundPanel.transform;  
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    obj.transform.localPosition = new Vector3(j  * tileWidth + tileWidth/2, i  * tileHeight, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorder2";  
                    sprite.depth = 82;  
                } 
                 
                if(StageManager.GetInstance().BackgroundFrameBorderRight3(i, j))  
                {  
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    _backgroundFrameBorderRight[i, j] = obj;  
                    obj.transform.parent = _backgroundPanel.transform;  
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    obj.transform.localPosition = new Vector3(j  * tileWidth + tileWidth/2, i  * tileHeight, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorder3";  
                    sprite.depth = 82;  
                } 
                 
                if(StageManager.GetInstance().BackgroundFrameBorderRight4(i, j))  
                {  
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    _backgroundFrameBorderRight[i, j] = obj;  
                    obj.transform.parent = _backgroundPanel.transform;  
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    obj.transform.localPosition = new Vector3(j  * tileWidth + tileWidth/2, i  * tileHeight, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorder4";  
                    sprite.depth = 82;  
                } 
                 
                if(StageManager.GetInstance().BackgroundFrameBorderRightFix(i, j))  
                {  
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab);  
                    _backgroundFrameBorderRight[i, j] = obj;  
                    obj.transform.parent = _backgroundPanel.transform;  
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1);  
                    obj.transform.localPosition = new Vector3(j  * tileWidth + tileWidth/2, i  * tileHeight, 1);  
                    obj.name = "Frame_Border_" + i + "_" + j;  
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite;  
                    sprite.spriteName = "CubeBlockBorderFix"; 
                    sprite.depth = 82; 
                } 
                 
                // These are filled by the out parameters of the start, end and swirl queries, and
                // every call overwrites both.
                int iStart, jStart;  
                // The arrow body is drawn when the cell lies on a down path, starts one, or ends
                // one. Because || stops at the first true query, the Start and End queries here
                // may not run, so they are asked again below to decide the caps.
                if(StageManager.GetInstance().BackgroundFrameArrowDown(i, j) || StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out iStart, out jStart) || StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out iStart, out jStart)) { 
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                    // Only the arrow body is stored; the start and end caps created below are held
                    // by the panel alone. All four direction blocks write this slot, so a cell
                    // flagged for several directions keeps the last one, in the order down, up,
                    // left, right.
                    _backgroundFrameArrow[i, j] = obj; 
                    obj.transform.parent = _backgroundPanel.transform; 
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                    // The body sits on the cell centre with no half-tile shift.
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight, 1); 
                    obj.name = "Frame_Arrow_" + i + "_" + j; 
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                    sprite.spriteName = "CubeArrowDown"; 
                    // The alpha begins at 0.8, which is also the maxAlpha given below, so the
                    // flash starts from the top of its range.
                    sprite.alpha = 0.8f; 
                    sprite.depth = 11; 
                    // The flash component is added to the body only, with FRAME_ARROW_ALPHA_MIN as
                    // its lower bound and FRAME_ARROW_ALPHA_STEP as its step. The caps get no such
                    // component and keep alpha 0.8.
                    AlphaSplashScript alphaSplash = obj.AddComponent<AlphaSplashScript>(); 
                    alphaSplash.minAlpha = FRAME_ARROW_ALPHA_MIN; 
                    alphaSplash.maxAlpha = 0.8f; 
                    alphaSplash.alphaStep = FRAME_ARROW_ALPHA_STEP; 
                    // A down path runs toward lower y, so its start cap sits half a tile above the
                    // cell centre. For cell (2, 3) with 80-unit tiles that is y = 160 + 40 = 200.
                    if(StageManager.GetInstance().BackgroundFrameArrowDownStart(i, j, out iStart, out jStart)) { 
                        obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                        obj.transform.parent = _backgroundPanel.transform; 
                        obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                        obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight + tileHeight/2, 1); 
                        obj.name = "Frame_ArrowStart_" + i + "_" + j; 
                        sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                        // Vertical paths use the '1' cap sprites, while the horizontal blocks
                        // below use the unnumbered ones.
                        sprite.spriteName = "CubeArrowStart1"; 
                        sprite.alpha = 0.8f; 
                        sprite.depth = 11; 
                    } 
                    // The end cap sits half a tile below the centre, at the lower edge. It shares
                    // the 'Frame_ArrowStart_' name prefix with the start cap, so the names alone
                    // do not tell the two caps apart.
                    if(StageManager.GetInstance().BackgroundFrameArrowDownEnd(i, j, out iStart, out jStart)) { 
                        obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                        obj.transform.parent = _backgroundPanel.transform; 
                        obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                        obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight - tileHeight/2, 1); 
                        obj.name = "Frame_ArrowStart_" + i + "_" + j; 
                        sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                        sprite.spriteName = "CubeArrowEnd1"; 
                        sprite.alpha = 0.8f; 
                        sprite.depth = 11; 
                    } 
                } 
                 
                // This block matches the down block with the caps mirrored: an up path starts at
                // the cell's lower edge and ends at its upper edge.
                if(StageManager.GetInstance().BackgroundFrameArrowUp(i, j) || StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out iStart, out jStart) || StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out iStart, out jStart)) { 
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                    _backgroundFrameArrow[i, j] = obj; 
                    obj.transform.parent = _backgroundPanel.transform; 
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight, 1); 
                    obj.name = "Frame_Arrow_" + i + "_" + j; 
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                    sprite.spriteName = "CubeArrowUp"; 
                    sprite.alpha = 0.8f; 
                    sprite.depth = 11; 
                    AlphaSplashScript alphaSplash = obj.AddComponent<AlphaSplashScript>(); 
                    alphaSplash.minAlpha = FRAME_ARROW_ALPHA_MIN; 
                    alphaSplash.maxAlpha = 0.8f; 
                    alphaSplash.alphaStep = FRAME_ARROW_ALPHA_STEP; 
                    if(StageManager.GetInstance().BackgroundFrameArrowUpStart(i, j, out iStart, out jStart)) { 
                        obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                        obj.transform.parent = _backgroundPanel.transform; 
                        obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                        // The start cap goes below the centre; for cell (2, 3) with 80-unit tiles,
                        // y = 160 - 40 = 120.
                        obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight - tileHeight/2, 1); 
                        obj.name = "Frame_ArrowStart_" + i + "_" + j; 
                        sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                        sprite.spriteName = "CubeArrowStart1"; 
                        sprite.alpha = 0.8f; 
                        sprite.depth = 11; 
                    } 
                    if(StageManager.GetInstance().BackgroundFrameArrowUpEnd(i, j, out iStart, out jStart)) { 
                        obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                        obj.transform.parent = _backgroundPanel.transform; 
                        obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                        // The end cap goes above the centre, at y = 200 for the same cell.
                        obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight + tileHeight/2, 1);  
                        obj.name = "Frame_ArrowStart_" + i + "_" + j; 
                        sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                        sprite.spriteName = "CubeArrowEnd1";  
                        sprite.alpha = 0.8f; 
                        sprite.depth = 11; 
                    } 
                } 
                 
                // Left paths run toward lower x, so the start cap goes on the right edge and the
                // end cap on the left edge. Both caps use the unnumbered horizontal sprites.
                if(StageManager.GetInstance().BackgroundFrameArrowLeft(i, j) || StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out iStart, out jStart) || StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out iStart, out jStart)) { 
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                    _backgroundFrameArrow[i, j] = obj; 
                    obj.transform.parent = _backgroundPanel.transform; 
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight, 1); 
                    obj.name = "Frame_Arrow_" + i + "_" + j; 
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                    sprite.spriteName = "CubeArrowLeft"; 
                    sprite.alpha = 0.8f; 
                    sprite.depth = 11; 
                    AlphaSplashScript alphaSplash = obj.AddComponent<AlphaSplashScript>(); 
                    alphaSplash.minAlpha = FRAME_ARROW_ALPHA_MIN; 
                    alphaSplash.maxAlpha = 0.8f; 
                    alphaSplash.alphaStep = FRAME_ARROW_ALPHA_STEP; 
                    if(StageManager.GetInstance().BackgroundFrameArrowLeftStart(i, j, out iStart, out jStart)) { 
                        obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                        obj.transform.parent = _backgroundPanel.transform; 
                        obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                        // For cell (2, 3) with 80-unit tiles the start cap is at x = 240 + 40 =
                        // 280.
                        obj.transform.localPosition = new Vector3(j  * tileWidth + tileWidth/2, i  * tileHeight, 1); 
                        obj.name = "Frame_ArrowStart_" + i + "_" + j; 
                        sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                        sprite.spriteName = "CubeArrowStart"; 
                        sprite.alpha = 0.8f; 
                        sprite.depth = 11; 
                    } 
                    if(StageManager.GetInstance().BackgroundFrameArrowLeftEnd(i, j, out iStart, out jStart)) { 
                         obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                        obj.transform.parent = _backgroundPanel.transform; 
                        obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                        // The end cap sits on the left edge, at x = 240 - 40 = 200 for the same
                        // cell.
                        obj.transform.localPosition = new Vector3(j  * tileWidth - tileWidth/2, i  * tileHeight, 1); 
                        obj.name = "Frame_ArrowStart_" + i + "_" + j; 
                        sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                        sprite.spriteName = "CubeArrowEnd"; 
                        sprite.alpha = 0.8f; 
                        sprite.depth = 11; 
                    } 
                } 
                 
                // This block mirrors the left block: the start cap goes on the left edge and the
                // end cap on the right edge.
                if(StageManager.GetInstance().BackgroundFrameArrowRight(i, j) || StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out iStart, out jStart) || StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out iStart, out jStart)) { 
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                    _backgroundFrameArrow[i, j] = obj; 
                    obj.transform.parent = _backgroundPanel.transform; 
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight, 1); 
                    obj.name = "Frame_Arrow_" + i + "_" + j; 
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                    sprite.spriteName = "CubeArrowRight"; 
                    sprite.alpha = 0.8f; 
                    sprite.depth = 11; 

                    AlphaSplashScript alphaSplash = obj.AddComponent<AlphaSplashScript>(); 
                    alphaSplash.minAlpha = FRAME_ARROW_ALPHA_MIN; 
                    alphaSplash.maxAlpha = 0.8f; 
                    alphaSplash.alphaStep = FRAME_ARROW_ALPHA_STEP; 
                    if(StageManager.GetInstance().BackgroundFrameArrowRightStart(i, j, out iStart, out jStart)) { 
                        obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                        obj.transform.parent = _backgroundPanel.transform; 
                        obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                        // The start cap is at x = 240 - 40 = 200 for cell (2, 3) with 80-unit
                        // tiles.
                        obj.transform.localPosition = new Vector3(j  * tileWidth - tileWidth/2, i  * tileHeight, 1); 
                        obj.name = "Frame_ArrowStart_" + i + "_" + j; 
                        sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                        sprite.spriteName = "CubeArrowStart"; 
                        sprite.alpha = 0.8f; 
                        sprite.depth = 11; 
                    } 
                    if(StageManager.GetInstance().BackgroundFrameArrowRightEnd(i, j, out iStart, out jStart)) { 
                        obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                        obj.transform.parent = _backgroundPanel.transform; 
                        obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                        // The end cap is at x = 240 + 40 = 280 for the same cell.
                        obj.transform.localPosition = new Vector3(j  * tileWidth + tileWidth/2, i  * tileHeight, 1); 
                        obj.name = "Frame_ArrowStart_" + i + "_" + j; 
                        sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                        sprite.spriteName = "CubeArrowEnd"; 
                        sprite.alpha = 0.8f; 
                        sprite.depth = 11; 
                    } 
                } 
                 
                // The colour mask covers the whole cell at depth 80, above arrows and sand but
                // under the borders.
                if(StageManager.GetInstance().BackgroundFrameColor(i, j)) { 
                    obj = (GameObject)GameObject.Instantiate(cubeBackgroundPrefab); 
                    _backgroundFrameColor[i, j] = obj; 
                    obj.transform.parent = _backgroundPanel.transform; 
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight, 1);  
                    // Every mask gets this same name with no coordinates in it. The cell is handed
                    // to the mask through SetXY instead, so anything that needs a mask's cell must
                    // read it from there rather than from the name.
                    obj.name = "CubeColorMusk1"; 
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                    sprite.spriteName = "CubeColorMusk"; 
                    sprite.alpha = 1.0f; 
                    sprite.depth = 80; 
                    // The component is added at runtime rather than taken from the prefab, so each
                    // mask gets its own instance carrying its (i, j).
                    CubeColorMuskScript cubeColorMusk = obj.AddComponent<CubeColorMuskScript>(); 
                    cubeColorMusk.SetXY(i, j); 
                } 
                 
                // Swirl entry markers are cloned from volutionInPrefab, and no sprite name or
                // depth is set here; their look comes from the prefab.
                if(StageManager.GetInstance().BackgroundFrameVolumIn(i, j, out iStart, out jStart)) { 
                    obj = (GameObject)GameObject.Instantiate(volutionInPrefab); 
                    _backgroundFrameVolutionIn[i, j] = obj; 
                    obj.transform.parent = _backgroundPanel.transform; 
                    // Scale 1 keeps the prefab's own size instead of stretching it to one tile as
                    // the sprite pieces are.
                    obj.transform.localScale = new Vector3(1, 1, 1); 
                    // The marker is placed on the cell's right edge and one full tile above its
                    // centre. For cell (2, 3) with 80-unit tiles that is x = 280, y = 160 + 80 =
                    // 240.
                    obj.transform.localPosition = new Vector3(j  * tileWidth + tileWidth/2, i  * tileHeight + tileHeight * 1, 1); 
                    obj.name = "Frame_Volution_" + i + "_" + j; 
                } 
                 
                // Exit markers use volutionOutPrefab and their own array, and entry and exit
                // objects share the 'Frame_Volution_' name prefix.
                if(StageManager.GetInstance().BackgroundFrameVolumOut(i, j, out iStart, out jStart)) { 
                    obj = (GameObject)GameObject.Instantiate(volutionOutPrefab); 
                    _backgroundFrameVolutionOut[i, j] = obj; 
                    obj.transform.parent = _backgroundPanel.transform; 
                    obj.transform.localScale = new Vector3(1, 1, 1); 
                    // The x matches the entry marker, but the vertical offset is tileHeight scaled
                    // by SPEED_FACTOR_ACC instead of one full tile, so the exit marker's height
                    // above the cell follows that constant.
                    obj.transform.localPosition = new Vector3(j  * tileWidth + tileWidth/2, i  * tileHeight + tileHeight * SPEED_FACTOR_ACC, 1);  
                    obj.name = "Frame_Volution_" + i + "_" + j; 
                } 
                 
                // Sand tiles come from cubeFramePrefab, which must carry both
                // GameCubeBackgroundFrame and UISprite; if either is missing, the lookup gives
                // null and a NullReferenceException follows below.
                if(StageManager.GetInstance().BackgroundFrameSand2(i, j)) { 
                    obj = (GameObject)GameObject.Instantiate(cubeFramePrefab); 
                    // The component is fetched before parenting. It does not depend on the
                    // transform, so the order here does not matter.
                    GameCubeBackgroundFrame gameCubeBackgroundFrame  = obj.GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame; 
                    _backgroundFrameSand[i, j] = obj; 
                    obj.transform.parent = _backgroundPanel.transform; 
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight, 1); 
                    obj.name = "Frame_Sand_" + i + "_" + j; 
                    // The component is given its cell and a type code: 665 for this variant and
                    // 664 for the Sand1 variant below.
                    gameCubeBackgroundFrame.SetCordinate(i, j); 
                    gameCubeBackgroundFrame.SetType(665); 
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                    sprite.spriteName = "CubeSand2"; 
                    // Depth 8 is the lowest used here, so sand draws beneath every other
                    // background piece in the panel.
                    sprite.depth = 8; 
                } 
                 
                // This is checked after Sand2. If both flags hold for a cell, two tiles are
                // created and _backgroundFrameSand keeps this one.
                if(StageManager.GetInstance().BackgroundFrameSand1(i, j)) { 
                    obj = (GameObject)GameObject.Instantiate(cubeFramePrefab); 
                    GameCubeBackgroundFrame gameCubeBackgroundFrame  = obj.GetComponent(typeof(GameCubeBackgroundFrame)) as GameCubeBackgroundFrame; 
                    _backgroundFrameSand[i, j] = obj; 
                    obj.transform.parent = _backgroundPanel.transform; 
                    obj.transform.localScale = new Vector3(tileWidth , tileHeight, 1); 
                    obj.transform.localPosition = new Vector3(j  * tileWidth, i  * tileHeight, 1); 
                    obj.name = "Frame_Sand_" + i + "_" + j; 
                    gameCubeBackgroundFrame.SetCordinate(i, j); 
                    gameCubeBackgroundFrame.SetType(664); 
                    sprite = obj.GetComponent(typeof(UISprite)) as UISprite; 
                    sprite.spriteName = "CubeSand1"; 
                    sprite.depth = 8;  
                } 
            } 
        } 
    }
}
