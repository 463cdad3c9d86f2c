/*
 * Controls one pillar: SetValue stores its capacity and target, tints its target markers and
 * spawns its rings under childParent, then CheckResult marks completion and recolours the rings.
 * Clicks pass the isStaet gate, then GameManager.ShowObject decides whether this pillar lifts or
 * drops its rings itself, as isMove toggles. childList mirrors childParent's children in sibling
 * order after InitData, which GameManager calls after each move.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GamePillars : MonoBehaviour
{
    public int height;
    public int pillarsCount;
    public int resultPillars; //目标结果数量相当于目标数量
    public int maxPillars; //最大堆叠数量（第一个值）

    public List<Transform> childList = new List<Transform>(); //柱子名下的食物集合
    public bool isStaet = true; //游戏状态

    public Transform childParent; //柱子位置下的张量

    /// <summary>
    /// True while this pillar's rings are lifted; flipped at the end of each handled click and
    /// reset by InitData.
    /// </summary>
    private bool isMove = false;
    public bool isUp = true;


    public bool isResult = false;

    public GameObject okIcon;

    public Material tolerantMat; //普通材质
    public Material changerMat; //换色材质
    public Material donutsMat; //甜甜圈材质



    // Start is called before the first frame update
    void Start()
    {
        // Registers the click handler through an event trigger on this transform.
        TolosUtility.AddEventTriggerEvent(transform, UnityEngine.EventSystems.EventTriggerType.PointerClick, OnClickEvent);
    }

    public void SetValue(int target, int circle, int tall)
    {
        Debug.Log(string.Format("游戏对象：{0}，目标数量：{1}，已有数量：{2}，最大数量：{3}", gameObject.name, target, circle, tall));
        resultPillars = target;
        maxPillars = tall;
        tolerantMat = Resources.Load<Material>("Materials/Tolerant");
        changerMat = Resources.Load<Material>("Materials/Stick_Tile 11");
        donutsMat = Resources.Load<Material>("Materials/Stick_Tile 1");

        // Target markers are children named Common_1 up to Common_target. Target 3 tints Common_1,
        // Common_2 and Common_3 and, when present, each one's first child.
        if (target != 0)
        {
            for (int i = 1; i < (target + 1); i++)
            {
                Transform circleTransform = transform.Find("Common_" + i);
                circleTransform.GetComponent<MeshRenderer>().sharedMaterial = changerMat;
                if (circleTransform.childCount > 0)
                {
                    circleTransform.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial = changerMat;
                }
            }
        }

        for (int i = 0; i < circle; i++)
        {
            int index = Random.Range(1, 7);
            index = 1;
            GameObject obj = Instantiate(Resources.Load<GameObject>("Circles/Circle_" + index), childParent);

            // Rings stack from the top down: with circle 3, entries 0, 1 and 2 sit at 0.7, 0.35
            // and 0, so childList[0] is the top ring.
            float circleY = (circle - 1 - i) * 0.35f;
            obj.transform.localPosition = new Vector3(0, circleY, 0);
            childList.Add(obj.transform);
        }

        CheckResult();
    }

    /// <summary>
    /// With a target, every ring gets donutsMat, then all but the last resultPillars entries go
    /// back to tolerantMat. For example, 5 rings with target 2 leave entries 3 and 4 in donutsMat;
    /// with fewer rings than the target, all stay donutsMat.
    /// </summary>
    public void ChangeColors()
    {
        var count = maxPillars - resultPillars;

        Debug.Log(this.gameObject.name + count);

        if (resultPillars > 0)
        {
            for (int i = 0; i < childList.Count; i++)
            {
                childList[i].GetComponent<MeshRenderer>().sharedMaterial = donutsMat;
            }

            for (int i = 0; i < childList.Count - resultPillars; i++)
            {
                childList[i].GetComponent<MeshRenderer>().sharedMaterial = tolerantMat;
            }
        }
        else
        {
            for (int i = 0; i < childList.Count; i++)
            {
                childList[i].GetComponent<MeshRenderer>().sharedMaterial = tolerantMat;
            }
        }
    }

    public void InitData()
    {
        isMove = false;
        childList = new List<Transform>();
        for (int i = 0; i < childParent.childCount; i++)
        {
            childList.Add(childParent.GetChild(i));
        }
    }

    public void OnClickEvent(UnityEngine.EventSystems.BaseEventData data)
    {
        if (!isStaet) //判断游戏状态
        {
            Debug.Log("isState为false，执行不了下面的逻辑会被return掉");
        }

        if (!isStaet) return;

        // A false return means GameManager has taken this click as a move target and runs the move
        // itself.
        if (!GameManager.instance.ShowObject(this.gameObject))//游戏状态为false时不处理
        {
            return;
        }

        // An empty pillar cannot be a source, so the selection is cleared.
        if (childList.Count == 0)
        {
            GameManager.instance.currentObj = null;
            GameManager.instance.targetObj = null;
            return;
        }

        // Every pillar stays locked until a tween callback re-enables them through
        // LoadInteraction.
        GameManager.instance.GameListState(false);
        if (isMove == false)
        {
            for (int i = 0; i < childList.Count; i++)
            {
                childList[i].GetComponent<MeshRenderer>().sharedMaterial = tolerantMat;
            }

            Debug.Log("当前isMove为true，应该走点击起来的动画");
            // Each child rises 2 units, staggered by 0.08 s per index (0, 0.08 and 0.16 s for
            // three); only the last child's completion restores input.
            for (int i = 0; i < childParent.childCount; i++)
            {
                Transform child = childParent.GetChild(i);

                if (i == childParent.childCount - 1)
                {


                    child.DOLocalMoveY(child.localPosition.y + 2, 0.3f).SetDelay(0.08f * i).OnComplete(() =>
                    {
                        StartCoroutine(LoadInteraction());
                    });
                }
                else
                {
                    child.DOLocalMoveY(child.localPosition.y + 2, 0.3f).SetDelay(0.08f * i);
                }
            }
            TolosUtility.SendShakeEvent();
        }
        else
        {
            Debug.Log("当前isMove为false，应该走落下动画");
            // Dropping reverses the lift: each child falls 2 units and bounces by 0.1, index 0's
            // completion restores input, and the selection is cleared.
            for (int i = childParent.childCount - 1; i >= 0; i--)
            {
                Transform child = childParent.GetChild(i);
                if (i == 0)
                {
                    child.DOLocalMoveY(child.localPosition.y - 2, 0.3f).OnComplete(() =>

                     {
                         child.DOLocalMoveY(child.localPosition.y + 0.1f, 0.1f).OnComplete(() =>
                         {
                             child.DOLocalMoveY(child.localPosition.y - 0.1f, 0.1f);
                         }

                        );
                         StartCoroutine(LoadInteraction());
                     }

                    
                    );
                }
                else
                {
                    child.DOLocalMoveY(child.localPosition.y - 2, 0.3f).OnComplete(() =>
                        {
                            child.DOLocalMoveY(child.localPosition.y + 0.1f, 0.1f).OnComplete(() =>
                            {
                                child.DOLocalMoveY(child.localPosition.y - 0.1f, 0.1f);
                            }
                        );
                        }
                    );
                }
                TolosUtility.SendShakeEvent();
            }
            GameManager.instance.currentObj = null;
            GameManager.instance.targetObj = null;

            StartCoroutine(LoadColor());
        }
        isMove = !isMove;
    }

    IEnumerator LoadInteraction()
    {
        yield return new WaitForSeconds(0.1f);
        GameManager.instance.GameListState(true);
    }

    /// <summary>
    /// Free capacity; for example, maxPillars 5 with 3 children gives 2.
    /// </summary>
    public int GetChildCounts()
    {
        return maxPillars - childParent.childCount;
    }


    /// <summary>
    /// A pillar with target 0 always counts as complete, and its okIcon is left as is. Otherwise it
    /// is complete only when its child count equals the target exactly. Colours are refreshed 0.1 s
    /// later.
    /// </summary>
    public void CheckResult()
    {
        StartCoroutine(LoadColor());
        if (resultPillars == 0)
        {
            isResult = true;
            return;
        }
        if (childParent.childCount == resultPillars)
        {
            isResult = true;
            okIcon.SetActive(true);
        }
        else
        {
            isResult = false;
            okIcon.SetActive(false);
        }
    }

    IEnumerator LoadColor()
    {
        yield return new WaitForSeconds(0.1f);
        ChangeColors();
    }
}
