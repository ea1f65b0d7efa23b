/*
 * Shows a combo counter that follows pContinueAtk from "LevelData_Evt" messages. Each increase
 * replays the scale tween, switches to the next effect object in boomList and keeps the counter
 * visible for about three more seconds. Update counts the displayed number up toward the target
 * one step at a time and drops to it at once when the target falls.
 */
using System.Collections.Generic;
using System.Linq;
using UGUI;
using UnityEngine;
using UnityEngine.UI;
public class MultAttack : UIBase
{
    public GameObject numGo;
    public List<GameObject> boomList = new List<GameObject>();
    private int boomIndex = 0;
    private UITweenScale tweenScale;

    private Text numText;
    private int numberShow = 0;
    /// <summary>
    /// Climbs 0.25 per frame, so the shown number rises by one every four frames; going from 5 to 7
    /// takes eight frames.
    /// </summary>
    private float numberFloat;
    private int numberNew = 0;

    private float hideTime;

    void Start()
    {
        SingletonNoMono<MessageCenter>.Instance.AddListener<DynamicLevelData>("LevelData_Evt", UpdateNum);
        tweenScale = transform.GetComponent<UITweenScale>();
        numText = numGo.transform.GetComponent<Text>();
        numText.text = "0";
        // The listener stays registered while inactive, so UpdateNum can show the counter again;
        // it is removed only in OnDestroy.
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (numberShow != numberNew)
        {
            if (numberShow < numberNew)
            {
                numberFloat += 0.25f;
            }
            else if (numberShow > numberNew)
            {
                numberFloat = numberNew;
            }
            if ((int)numberFloat != numberShow)
            {
                numberShow = (int)numberFloat;
                if (numText != null)
                    numText.text = numberShow.ToString();
            }

        }
        // Hides after more than three seconds without an increase. Update does not run while
        // inactive, so counting waits for the next show.
        if (hideTime <= 3)
        {
            hideTime += Time.deltaTime;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        SingletonNoMono<MessageCenter>.Instance.RemoveListener<DynamicLevelData>("LevelData_Evt", UpdateNum);
    }

    private void UpdateNum(DynamicLevelData data)
    {
        if (numberNew < data.pContinueAtk)
        {
            if (tweenScale != null)
            {
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();
            }
            // The index advances before use and wraps to 0, so three effects show as 1, 2, 0, 1
            // and so on, with one active at a time.
            boomIndex++;
            if (boomIndex >= boomList.Count)
            {
                boomIndex = 0;
            }
            for (int i = 0; i < boomList.Count; i++)
            {
                boomList[i].SetActive(i == boomIndex);
            }
            if (gameObject != null)
            {
                gameObject.SetActive(true);
                hideTime = 0;
            }
  
        }
        numberNew = data.pContinueAtk;
    }
}
