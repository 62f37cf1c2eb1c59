/*
 * Unrolls a map panel by sliding its UIPanel clip offset over completeFallingTime, with paper1 and
 * then paper2 following the lower edge of the clip region. Once the panel is open, it hops the
 * chess piece to the next point on the 3-, 4- or 5-point map, then rolls the panel back up. Start
 * measures the screen scale and the paper gap, then calls initial. Update moves the clip through
 * its falling, jump and roll-up phases, and chained iTween oncomplete callbacks hand off between
 * the papers. currentTime, currentPoint and currentMonsterNum carry state between rounds, and
 * paper1CompleteRollUp calls initial again while monsters remain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// fallingMap.
/// </summary>
public class FallingMap : MonoBehaviour {

    /// <summary>
    /// Seconds for a full unroll, and again for a full roll-up. Each paper gets a share of this
    /// time in proportion to distance1 and distance2.
    /// </summary>
    public float completeFallingTime;
    float startoffsetY;
    float currentTime;

    public GameObject paper1;
    public GameObject paper2;

    float paper2StartFalingTime;
    /// <summary>
    /// Read once in Start from the game controller. It chooses the map size, and the label equal to
    /// it becomes the boss point.
    /// </summary>
    int monsterNum;
    /// <summary>
    /// Number shown on the chess's current point, starting at 1. completeJump adds one after each
    /// jump.
    /// </summary>
    int currentMonsterNum;

    public GameObject ThreePointMap;
    public GameObject FourPointsMap;
    public GameObject FivePointsMap;
    public Transform[] ThreePoints;
    public Transform[] FourPoints;
    public Transform[] FivePoints;
    /// <summary>
    /// Refers to whichever of the three point arrays matches monsterNum. The map's own point
    /// transforms are then scaled and relabelled through it.
    /// </summary>
    public Transform[] FinalPoints;
    public Transform chess;
    /// <summary>
    /// Index of the point the chess stands on. completeJump keeps it below FinalPoints.Length - 1,
    /// so currentPoint + 1 is always a valid index in jumpChess.
    /// </summary>
    int currentPoint;
    float startRollUpTime;

    /// <summary>
    /// top and cent are the paper transforms themselves, so distance1 is the vertical gap between
    /// paper1 and paper2 as they stand in Start.
    /// </summary>
    Transform top;
    Transform cent;
    Transform buttom;
    /// <summary>
    /// distance1 and distance2 split completeFallingTime between the papers. For example, with 2
    /// and 3 and a 1 s total, paper1 runs 0.4 s and paper2 runs 0.6 s.
    /// </summary>
    float distance1;
    float distance2;

    /// <summary>
    /// These phase flags make each one-shot step in Update fire only on its first frame. initial
    /// clears them all.
    /// </summary>
    bool startFalling;
    bool firstRollUp;
    bool startJump;
    bool startRollUp;
    float sw;
    float sh;
    /// <summary>
    /// Ratio of the screen width to 640, measured in units where the height is 1136. For example,
    /// 1920x1080 gives currentWidth ≈ 2019.6 and targetScale ≈ 3.16, while a 640x1136 screen gives
    /// 1.
    /// </summary>
    float targetScale;
    float currentWidth;
    /// <summary>
    /// Total distance the clip offset travels between the rolled-up and unrolled states.
    /// </summary>
    float finaOffestY;
    float startClipRange;

    /// <summary>
    /// Seconds from the start of a hop to completeJump. The first 0.3 s is the hop tween and the
    /// rest is a pause.
    /// </summary>
    public float walkTime;

    public SanXiaoController sanxiaocontroller;

    float FirstPaper1Y;
    float FirstPaper2Y;

    /// <summary>
    /// Index 0 plays when a hop starts and index 1 when it lands, so at least two clips are needed.
    /// </summary>
    public AudioClip[] sounds;
    
    void Start()
    {
        // Must be read before initial, which picks the map from it.
        monsterNum = sanxiaocontroller.gamectrl.GetMonsterNum();
        
        sw = Screen.width;
        sh = Screen.height;
        currentWidth = 1136f * sw / sh;
        targetScale = currentWidth / 640f;
        currentPoint = 0;
        currentMonsterNum = 1;

        top = paper1.transform;
        cent = paper2.transform;
        // Requires a child named "buttom"; it marks the lower end of paper2's travel.
        buttom = transform.Find("buttom").transform;

        distance1 = top.position.y - cent.position.y;
        distance2 = cent.position.y - buttom.position.y;

        // Scaled once here. initial then reads finalClipRegion, which reflects this scaled region.
        GetComponent<UIPanel>().baseClipRegion = GetComponent<UIPanel>().baseClipRegion*targetScale;

        initial();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void initial()
    {
        // Sets the starting clip offset to half the clip height plus a correction scaled by
        // targetScale. Update counts down from this value.
        GetComponent<UIPanel>().clipOffset = new Vector3(0f,GetComponent<UIPanel>().finalClipRegion.w/2+(533f*targetScale-568f));
        
        // Example: a clip height of 1136 gives 1136 * 533 / 583 ≈ 1038.6.
        finaOffestY = (GetComponent<UIPanel>().finalClipRegion.w*533f)/(583f);
        
        startoffsetY = GetComponent<UIPanel>().clipOffset.y; 
        // Resetting here lets each round run its phases from zero again.
        currentTime = 0f;

        
        // A count of 3 or less, including 0, uses the three-point map.
        if(monsterNum <= 3)
        {
            ThreePointMap.SetActive(true);
            FourPointsMap.SetActive(false);
            FivePointsMap.SetActive(false);
            // The -0.03 y offset matches the one jumpChess uses, so the piece lands at the same
            // height it starts at.
            chess.transform.position = ThreePoints[currentPoint].transform.position+new Vector3(0f,-0.03f,0f);
            FinalPoints = new Transform[3];
            FinalPoints = ThreePoints;
        }
        else if(monsterNum == 4)
        {
            ThreePointMap.SetActive(false);
            FourPointsMap.SetActive(true);
            FivePointsMap.SetActive(false);
            chess.transform.position = FourPoints[currentPoint].transform.position+new Vector3(0f,-0.03f,0f);
            FinalPoints = new Transform[4];
            FinalPoints = FourPoints;
        }
        else if(monsterNum >= 5)
        {
            ThreePointMap.SetActive(false);
            FourPointsMap.SetActive(false);
            FivePointsMap.SetActive(true);
            chess.transform.position = FivePoints[currentPoint].transform.position+new Vector3(0f,-0.03f,0f);
            FinalPoints = new Transform[5];
            FinalPoints = FivePoints;
        }

        // Labels are rewritten only for five-point maps while the chess is on the first point.
        // Point i shows currentMonsterNum + i, and the point whose value equals monsterNum swaps
        // its number for "boss". Example: monsterNum 7 and currentMonsterNum 3 give 3, 4, 5 and 6,
        // then boss on point 4.
        if(monsterNum >= 5 && currentPoint == 0)
        {
            string[] currentFloor = new string[FinalPoints.Length];
            // The last point starts shrunk to 0.7 with its number child (named "5") shown. Other
            // points are shrunk by jumpChess as the piece leaves them.
            FinalPoints[FinalPoints.Length - 1].localScale = new Vector3(0.7f,0.7f,0.7f);
            FinalPoints[FinalPoints.Length - 1].FindChild(FinalPoints.Length.ToString()).gameObject.SetActive(true);

            for(int i = 0; i < currentFloor.Length; i++)
            {
                currentFloor[i] = (currentMonsterNum+i).ToString();

                // The switch is on digit count. Two-digit labels are scaled to 1.2 and three-digit
                // labels reset to 1. One-digit labels keep their scale, and longer labels are left
                // untouched.
                switch(currentFloor[i].Length)
                {
                    case 1:
                        if(currentFloor[i] == monsterNum.ToString())
                        {
                        Debug.Log("boss到了"+i);
                        // Number children are named by the point's 1-based position, not by the
                        // floor they display.
                        FinalPoints[i].FindChild((i+1).ToString()).gameObject.SetActive(false);
                        Debug.Log("11111111:"+i);
                        FinalPoints[i].FindChild("boss").gameObject.SetActive(true);
                        }
                        else
                        {
                        FinalPoints[i].FindChild((i+1).ToString()).GetComponent<UILabel>().text = currentFloor[i];
                        }
                        break;
                    case 2:
                        if(currentFloor[i] == monsterNum.ToString())
                        {
                        FinalPoints[i].FindChild((i+1).ToString()).gameObject.SetActive(false);
                        FinalPoints[i].FindChild("boss").gameObject.SetActive(true);
                        }
                        else
                        {
                        FinalPoints[i].FindChild((i+1).ToString()).GetComponent<UILabel>().text = currentFloor[i];
                        FinalPoints[i].FindChild((i+1).ToString()).localScale = new Vector3(1.2f,1.2f,1.2f);
                        }
                        break;
                    case 3:
                        if(currentFloor[i] == monsterNum.ToString())
                        {
                        FinalPoints[i].FindChild((i+1).ToString()).gameObject.SetActive(false);
                        FinalPoints[i].FindChild("boss").gameObject.SetActive(true);
                        }
                        else
                        {
                        FinalPoints[i].FindChild((i+1).ToString()).GetComponent<UILabel>().text = currentFloor[i];
                        FinalPoints[i].FindChild((i+1).ToString()).localScale = new Vector3(1f,1f,1f);
                        }
                        break;
                }
            }
        }

        // Clearing the flags lets Update start the falling tweens on the next frame.
        startFalling = false;
        startJump = false;
        startRollUp = false;
        firstRollUp = false;
    }
	
	/// <summary>
	/// 地图更新
	/// </summary>
	void Update () 
    {

        currentTime += Time.deltaTime;
        
        // Falling phase: the offset moves linearly from startoffsetY down by finaOffestY. For
        // example, at half of completeFallingTime it has moved half of finaOffestY.
        if(currentTime <= completeFallingTime)
        {
            GetComponent<UIPanel>().clipOffset = new Vector2(0f,startoffsetY-((currentTime/completeFallingTime)*finaOffestY));
            
            if(!startFalling)
            {
                sanxiaocontroller.qipanEnable = true;
                paper1.SetActive(true);
                startFalling = true;
                // ValueTo only times the chain here, since its onupdate target is empty. On
                // completion it calls paper1CompleteFalling, which starts paper2.
                iTween.ValueTo(gameObject, iTween.Hash ("from", 0, "to", 1, "time", (((completeFallingTime)*(distance1)))/((distance1)+(distance2)), "easetype", "Linear", "onupdate", "fallingPaper1Y", "oncomplete", "paper1CompleteFalling", "oncompletetarget", gameObject));
                iTween.ScaleTo(paper1,iTween.Hash("scale", new Vector3(1f,0.55f,0f), "time", (((completeFallingTime)*(distance1)))/((distance1)+(distance2)), "easetype", "Linear"));

            }

            if(paper1.activeSelf)
            {
            // Keeps the paper's centre half its scaled height above the clip's lower edge, plus
            // 568. Dividing by targetScale converts the result back to local units, so the paper
            // follows the moving edge as it shrinks.
            paper1.transform.localPosition = new Vector3(paper1.transform.localPosition.x, (GetComponent<UIPanel>().clipOffset.y - GetComponent<UIPanel>().finalClipRegion.w / 2 + paper1.transform.localScale.y*paper1.GetComponent<UISprite>().localSize.y*targetScale / 2 + 568f)/targetScale , 0);
            }

            if(paper2.activeSelf)
            {
            paper2.transform.localPosition = new Vector3(paper2.transform.localPosition.x, (GetComponent<UIPanel>().clipOffset.y - GetComponent<UIPanel>().finalClipRegion.w / 2 + paper2.transform.localScale.y*paper2.GetComponent<UISprite>().localSize.y*targetScale / 2 + 568f)/targetScale , 0);
            }
        }

        // Runs once. The offset is snapped to its final value because the last falling frame can
        // stop short of it, and then the hop starts.
        if(currentTime > completeFallingTime && !startJump)
        {
            GetComponent<UIPanel>().clipOffset = new Vector2(0f,startoffsetY-finaOffestY);
            
            startJump = true;
            StartCoroutine(jumpChess());
        }
        
        // Roll-up phase, timed from startRollUpTime. It moves the offset from the unrolled value
        // back to startoffsetY, the reverse of the falling formula.
        if(startRollUp && currentTime-startRollUpTime <= completeFallingTime)
        {
            GetComponent<UIPanel>().clipOffset = new Vector2(0f,startoffsetY-(1-(currentTime-startRollUpTime)/completeFallingTime)*finaOffestY);
            
            if(!firstRollUp)
            {
                firstRollUp = true;
                // Roll-up runs the papers in reverse order: paper2 first, grown from 0.2 to full
                // height. paper2CompleteRollUp then hands over to paper1.
                iTween.ValueTo(gameObject, iTween.Hash ("from", 0, "to", 1, "time", (((completeFallingTime)*(distance2)))/((distance1)+(distance2)), "easetype", "Linear", "onupdate", "changePaper2Y", "oncomplete", "paper2CompleteRollUp", "oncompletetarget", gameObject));
                paper2.transform.localScale = new Vector3(1f,0.2f,0f);
                iTween.ScaleTo(paper2,iTween.Hash("scale", new Vector3(1f,1f,0f), "time",  (((completeFallingTime)*(distance2)))/((distance1)+(distance2)), "easetype", "Linear"));
            }


            
            if(paper1.activeSelf)
            {
            paper1.transform.localPosition = new Vector3(paper1.transform.localPosition.x, (GetComponent<UIPanel>().clipOffset.y - GetComponent<UIPanel>().finalClipRegion.w / 2 + paper1.transform.localScale.y*paper1.GetComponent<UISprite>().localSize.y*targetScale / 2 + 568f)/targetScale , 0);
            }

            if(paper2.activeSelf)
            {
            paper2.transform.localPosition = new Vector3(paper2.transform.localPosition.x, (GetComponent<UIPanel>().clipOffset.y - GetComponent<UIPanel>().finalClipRegion.w / 2 + paper2.transform.localScale.y*paper2.GetComponent<UISprite>().localSize.y*targetScale / 2 + 568f)/targetScale , 0);
            }

        }

	}
    
    /// <summary>
    /// 棋子跳动
    /// </summary>
    IEnumerator jumpChess()
    {
        Vector3 offest = new Vector3(0f,-0.03f,0f);
        // The vertical distance includes the -0.03 offset, so the arc heights below are measured
        // to the real landing height.
        float distanceY = Mathf.Abs(FinalPoints[currentPoint+1].position.y+offest.y-chess.position.y);
        float distanceX = FinalPoints[currentPoint+1].position.x-chess.transform.position.x;

        // The path holds the start, three points at quarter, half and three-quarter horizontal
        // steps, then the target. Height multipliers depend on map size and direction. An upward
        // hop on the three-point map with distanceY 1 passes 1.2, 1.8 and 2.0 above the start
        // before dropping to 1.
        Vector3[] path = new Vector3[5];
        path[0] = chess.transform.position;
        if(FinalPoints[currentPoint+1].position.y >= chess.transform.position.y)
        {
            if(FinalPoints.Length == 3)
            {
                path[1] = new Vector3(chess.transform.position.x+distanceX/4, chess.transform.position.y+1.2f*distanceY, 0f)+offest;
                path[2] = new Vector3(chess.transform.position.x+distanceX/2, chess.transform.position.y+1.8f*distanceY, 0f)+offest;
                path[3] = new Vector3(chess.transform.position.x+3f*distanceX/4, chess.transform.position.y+2f*distanceY, 0f)+offest;
            }
            else if(FinalPoints.Length == 4)
            {
                path[1] = new Vector3(chess.transform.position.x+distanceX/4, chess.transform.position.y+0.8f*distanceY, 0f)+offest;
                path[2] = new Vector3(chess.transform.position.x+distanceX/2, chess.transform.position.y+1.2f*distanceY, 0f)+offest;
                path[3] = new Vector3(chess.transform.position.x+3f*distanceX/4, chess.transform.position.y+1.4f*distanceY, 0f)+offest;
            }
            else if(FinalPoints.Length == 5)
            {
                path[1] = new Vector3(chess.transform.position.x+distanceX/4, chess.transform.position.y+0.6f*distanceY, 0f)+offest;
                path[2] = new Vector3(chess.transform.position.x+distanceX/2, chess.transform.position.y+1f*distanceY, 0f)+offest;
                path[3] = new Vector3(chess.transform.position.x+3f*distanceX/4, chess.transform.position.y+1.3f*distanceY, 0f)+offest;
            }
        }
        else
        {
            if(FinalPoints.Length == 3)
            {
                path[1] = new Vector3(chess.transform.position.x+distanceX/4, chess.transform.position.y+1f*distanceY, 0f)+offest;
                path[2] = new Vector3(chess.transform.position.x+distanceX/2, chess.transform.position.y+0.8f*distanceY, 0f)+offest;
                path[3] = new Vector3(chess.transform.position.x+3f*distanceX/4, chess.transform.position.y+0.2f*distanceY, 0f)+offest;
            }
            else if(FinalPoints.Length == 4)
            {
                path[1] = new Vector3(chess.transform.position.x+distanceX/4, chess.transform.position.y+0.4f*distanceY, 0f)+offest;
                path[2] = new Vector3(chess.transform.position.x+distanceX/2, chess.transform.position.y+0.2f*distanceY, 0f)+offest;
                path[3] = new Vector3(chess.transform.position.x+3f*distanceX/4, chess.transform.position.y+-0.2f*distanceY, 0f)+offest;
            }
            else if(FinalPoints.Length == 5)
            {
                path[1] = new Vector3(chess.transform.position.x+distanceX/4, chess.transform.position.y+0.3f*distanceY, 0f)+offest;
                path[2] = new Vector3(chess.transform.position.x+distanceX/2, chess.transform.position.y+0.1f*distanceY, 0f)+offest;
                path[3] = new Vector3(chess.transform.position.x+3f*distanceX/4, chess.transform.position.y-0.4f*distanceY, 0f)+offest;
            }
        }
        path[4] = FinalPoints[currentPoint+1].position+offest;

        // Hides the target point's number, named with its 1-based index currentPoint + 2, and its
        // boss marker if either exists. The point being left shows its own number again.
        if(FinalPoints[currentPoint+1].transform.FindChild((currentPoint+2).ToString()) != null)
        {
            FinalPoints[currentPoint+1].transform.FindChild((currentPoint+2).ToString()).gameObject.SetActive(false);
        }
        if(FinalPoints[currentPoint+1].transform.FindChild("boss") != null)
        {
            FinalPoints[currentPoint+1].transform.FindChild("boss").gameObject.SetActive(false);
        }
        FinalPoints[currentPoint].transform.FindChild((currentPoint+1).ToString()).gameObject.SetActive(true);
        // This 0.3 s hop matches the first WaitForSeconds, so the landing sound plays as the piece
        // arrives.
        iTween.MoveTo(chess.gameObject,iTween.Hash("path", path, "time", 0.3f, "easetype",  "Linear"));
        iTween.ScaleTo(FinalPoints[currentPoint+1].gameObject,iTween.Hash("scale", new Vector3(1f,1f,0f), "time", 0.3f, "easetype", "Linear"));
        // The target grows to full size while the point being left shrinks to 0.7, matching the
        // scale initial gives the last point.
        iTween.ScaleTo(FinalPoints[currentPoint].gameObject,iTween.Hash("scale", new Vector3(0.7f,0.7f,0f), "time", 0.3f, "easetype", "Linear"));
        

        // Sounds play only while DataManager.IsSoundPlay is set. The clip is assigned either way.
        audio.clip = sounds[0];
        if(DataManager.IsSoundPlay)
        {
            audio.Play();
        }

        yield return new WaitForSeconds(0.3f);
        audio.clip = sounds[1];
        if(DataManager.IsSoundPlay)
        {
            audio.Play();
        }
        iTween.ShakeRotation(chess.gameObject,iTween.Hash("amount" , new Vector3(0,0,5), "time" ,0.2f));

        // Waits out the rest of walkTime before advancing the state.
        yield return new WaitForSeconds(walkTime-0.3f);
        completeJump();

    }

    /// <summary>
    /// 完成一次地图跳跃
    /// </summary>
    void completeJump()
    {
        // Wraps at the second-to-last index. With five points, currentPoint runs 0 to 3, and a
        // fourth jump brings it back to 0.
        currentPoint++;
        if(currentPoint >= FinalPoints.Length-1)
        {
            currentPoint = 0;
        }
        // The next call to initial uses this to relabel the points.
        currentMonsterNum ++;
         
        // Update sees this on its next frame and starts the roll-up, timed from this moment.
        startRollUp = true;
        startRollUpTime = currentTime;
        audio.clip = null;
    }

    /// <summary>
    /// 第一张纸滚下完成
    /// </summary>
    void paper1CompleteFalling()
    {
        // paper1 is swapped for paper2, which shrinks to zero height over distance2's share of the
        // time. Its completion callback is empty, so the falling chain ends there.
        paper1.SetActive(false);
        paper2.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash ("from", 0, "to", 1, "time", (((completeFallingTime)*(distance2)))/((distance1)+(distance2)), "easetype", "Linear", "onupdate", "fallingPaper2Y", "oncomplete", "paper2CompleteFalling", "oncompletetarget", gameObject));
        iTween.ScaleTo(paper2,iTween.Hash("scale", new Vector3(1f,0f,0f), "time", (((completeFallingTime)*(distance2)))/((distance1)+(distance2)), "easetype", "Linear"));
    }
    
    /// <summary>
    /// 第二张纸滚下完成
    /// </summary>
    void paper2CompleteFalling()
    {
        
    }

    void paper1CompleteRollUp()
    {
        paper1.transform.position = top.position;
        paper1.SetActive(false);
        // Deactivating the parent stops this panel. The board flag is cleared and the controller's
        // paused tweens are resumed.
        transform.parent.gameObject.SetActive(false);
        sanxiaocontroller.qipanEnable = false;
        sanxiaocontroller.resumeAllItween();

        // Prepares the next round only while monsters remain. Because initial resets currentTime
        // and the flags, the panel replays from the start when it is shown again.
        if(currentMonsterNum<monsterNum)
        {
            initial();
        }
    }

    void paper2CompleteRollUp()
    {
        paper2.transform.position = cent.position;
        paper2.SetActive(false);
        paper1.SetActive(true);

        // Same time split as the falling chain. paper1 grows back from 0.55 to full height, and on
        // completion this calls paper1CompleteRollUp.
        iTween.ValueTo(gameObject, iTween.Hash ("from", 0, "to", 1, "time", (((completeFallingTime)*(distance1)))/((distance1)+(distance2)), "easetype", "Linear", "onupdate", "changePaper1Y", "oncomplete", "paper1CompleteRollUp", "oncompletetarget", gameObject));
        paper1.transform.localScale = new Vector3(1f,0.55f,0f);
        iTween.ScaleTo(paper1,iTween.Hash("scale", new Vector3(1f,1f,0f), "time", (((completeFallingTime)*(distance1)))/((distance1)+(distance2)), "easetype", "Linear"));
    }


    void reSetDate()
    {
        
    }

    /// <summary>
    /// Named as onupdate targets by the ValueTo tweens. With empty bodies, those tweens only time
    /// their oncomplete callbacks.
    /// </summary>
    void changePaper2Y(float num)
    {
            
    }

    void changePaper1Y(float num)
    {

    }

    void fallingPaper1Y(float num)
    {

    }

    void fallingPaper2Y(float num)
    {
        
    }
}
