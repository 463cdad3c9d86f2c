/*
 * Runs the ring-stacking board. Start restores the level and gold from PlayerPrefs, parses the
 * level and position JSON from Resources and builds the current level's pillars under mainPos.
 * Pillar clicks reach ShowObject, which records a source pillar in currentObj and, on a second
 * pillar, a destination in targetObj before starting MoveTween. MoveTween reparents as many rings
 * as the destination can hold, settles the source, clears the selection through InitObj and checks
 * every pillar for a win. After a win, CreateTemp must build the next board under outsidePos
 * before VictoryContinueAction slides it in, and GameListState gates input through each pillar's
 * isStaet flag.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so pillars can call back through GameManager.instance; if more than one manager
    /// exists, the last Awake to run wins.
    /// </summary>
    public static GameManager instance;
    public GameObject currentObj;
    public GameObject targetObj;
    public GameObject effects;
    public GameObject[] pillarsGames;
    public GameObject victoryPanel;
    public GamePanel gamePanel;

    /// <summary>
    /// boost, process and currentGold are copied from the current level's entry whenever a board is
    /// built or advanced; currentGold is that level's award, added to the saved gold on continuing.
    /// </summary>
    public int boost;
    public float process;

    public Transform outsidePos;
    public Transform mainPos;

    /// <summary>
    /// Next level's pillars, built off-screen by CreateTemp; VictoryContinueAction swaps this list
    /// into pillarsList.
    /// </summary>
    private List<GamePillars> tempList = new List<GamePillars>();

    public List<GamePillars> pillarsList = new List<GamePillars>(); //游戏关卡列表

    public AudioClip[] audioClips;

    private LevelData levelData; //关卡配置
    private Root posData;
    /// <summary>
    /// Extra height of the short bounce each ring makes when it lands.
    /// </summary>
    private float offset = 0.1f;
    public int currentGold;
    private int currentLevel;
    private int goldValue;
    /// <summary>
    /// X rotations filled by GetPosition alongside its position list; callers read them by the same
    /// index right after.
    /// </summary>
    private List<float> xRotates;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when the key is absent, so a missing Level is treated as a fresh start:
        // all saved prefs are wiped and level 1 is stored.
        if (PlayerPrefs.GetInt("Level") == 0)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Level", 1);
            currentLevel = 1;
        }
        else
        {
            currentLevel = PlayerPrefs.GetInt("Level");
        }

        // A zero or absent Gold leaves goldValue at its default 0.
        if (PlayerPrefs.GetInt("Gold") == 0)
        {
            PlayerPrefs.SetInt("Gold", 0);
        }
        else
        {
            goldValue = PlayerPrefs.GetInt("Gold");
        }

        // Both configs must exist as TextAssets under a Resources folder; their JSON keys map to
        // LevelData and Root fields by name.
        TextAsset txt = Resources.Load<TextAsset>("levelTestConfig");
        levelData = JsonUtility.FromJson<LevelData>(txt.text);

        TextAsset posTxt = Resources.Load<TextAsset>("PosConfig");
        posData = JsonUtility.FromJson<Root>(posTxt.text);

        Debug.Log("当前关卡等级：" + currentLevel + "，目前已有金币数量为:" + goldValue);

        gamePanel.ShowLevel(currentLevel);

        InstantiatePillars();
    }


    /// <summary>
    /// Returns false only when it has just started a move, telling the clicked pillar not to run
    /// its own lift or drop. A first click on a pillar with rings records it and returns true, so
    /// that pillar lifts; clicking it again returns true, so it drops. Clicking another pillar
    /// while one is held stores it as the target and returns false. A first click on an empty
    /// pillar returns true, and GamePillars then clears the selection.
    /// </summary>
    public bool ShowObject(GameObject obj)
    {
        if (currentObj != null) //有点击过
        {
            if (obj == currentObj) //点击的当前游戏对象处理
            {
                return true;
            }
        }

        if (currentObj == null) //第二次点击的位置是存在于这个柱子的游戏对象中，处理逻辑
        {

            if (obj.GetComponent<GamePillars>().childList.Count > 0)
            {
                currentObj = obj; //记录当前目标
                return true;
            }
        }

        if (targetObj == null) //被点击可接收
        {
            //当前是有点击目标的，处理移动逻辑
            if (currentObj != null)
            {
                targetObj = obj; //赋值被点击目标
                StartCoroutine(MoveTween());
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Input is blocked for every pillar while rings fly; it is restored by ShowList, or stays off
    /// after a win.
    /// </summary>
    IEnumerator MoveTween()
    {
        if (currentObj != null && targetObj != null)
        {
            GameListState(false);
            GamePillars currentPillars = currentObj.GetComponent<GamePillars>(); //上一个游戏对象
            GamePillars targetPillars = targetObj.GetComponent<GamePillars>(); //目标游戏对象

            // Free slots on the destination, maxPillars minus its current children. For example,
            // capacity 5 holding 3 gives 2, so at most the first two entries of the source list
            // move.
            var childCounts = targetPillars.GetChildCounts(); //当前目标位置可以下落的数量

            // Entry 0 is the top ring, since SetValue stacks rings from the top down, so moving
            // from index 0 takes rings off the top.
            List<Transform> list = currentPillars.childList;

            // Captured by every landing callback below and incremented in each, so each ring that
            // finishes its lift takes the next slot: with 2 rings already there, landings go to y
            // 0.7, then 1.05.
            var pillarsPos = targetPillars.childParent.childCount; //目标childParent下子节点的数量

            Debug.Log("当前目标位置可以下落" + childCounts + "个");
            var startZ = currentPillars.transform.localPosition.z;
            var targetZ = targetPillars.transform.localPosition.z;
            List<Transform> targetTfs = new List<Transform>(); //要删除的元素

            // The lift height depends on the pillars' relative Z: a destination with larger Z
            // lifts by its own Z, a smaller one by 2, and an equal Z only slides X to 0.
            if (targetZ > startZ)
            {
                //第二个柱子Z轴坐标比较大，方向向左
                for (int i = 0; i < childCounts; i++)
                {
                    if (i > list.Count - 1)
                    {
                        break;
                    }
                    Transform item = list[i];
                    // Assigning parent keeps the world position, so the ring starts its tween from
                    // where it stood on the source pillar.
                    item.parent = targetPillars.childParent;
                    // Sibling index 0 puts moved rings first in childParent, and later InitData
                    // rebuilds childList in that order.
                    item.SetSiblingIndex(0);
                    item.localEulerAngles = Vector3.zero;
                    targetTfs.Add(list[i]);


                    var y = item.localPosition.y;
                    Vector3 vector3 = new Vector3(0, y + targetZ, 0);
                    item.DOLocalMove(vector3, 0.3f).OnComplete(() =>
                    {
                        // Landing: drop to the slot height, bounce up by offset and back, and play
                        // clip 0.
                        float position = pillarsPos * 0.35f;
                        Vector3 targetPos = new Vector3(0, position, 0);
                        Vector3 bouncePos = new Vector3(0, position + offset, 0);
                        item.DOLocalMove(targetPos, 0.3f).OnComplete(() =>
                        {
                            item.DOLocalMove(bouncePos, 0.1f).OnComplete(() =>
                            {
                                item.DOLocalMove(targetPos, 0.1f);
                            });
                            PlayAudio(0);
                        });

                        pillarsPos++;
                    });
                }
            }
            else if (targetZ < startZ)
            {
                //第二个柱子Z轴坐标比较小，方向向右
                for (int i = 0; i < childCounts; i++)
                {
                    if (i > list.Count - 1)
                    {
                        break;
                    }
                    Transform item = list[i];
                    item.parent = targetPillars.childParent;
                    item.SetSiblingIndex(0);
                    item.localEulerAngles = Vector3.zero;
                    targetTfs.Add(list[i]);


                    var y = item.localPosition.y;
                    Vector3 vector3 = new Vector3(0, y + 2, 0);
                    item.DOLocalMove(vector3, 0.3f).OnComplete(() =>
                    {
                        float position = pillarsPos * 0.35f;
                        Vector3 targetPos = new Vector3(0, position, 0);
                        Vector3 bouncePos = new Vector3(0, position + offset, 0);
                        item.DOLocalMove(targetPos, 0.3f).OnComplete(() =>
                        {
                            item.DOLocalMove(bouncePos, 0.1f).OnComplete(() =>
                            {
                                item.DOLocalMove(targetPos, 0.1f);
                            });
                            PlayAudio(0);
                        });

                        pillarsPos++;
                    });
                }
            }
            else
            {
                //同一Z轴坐标，同一轴，不需要移动off
                Debug.Log("同一轴向");
                for (int i = 0; i < childCounts; i++)
                {
                    if (i > list.Count - 1)
                    {
                        break;
                    }
                    Transform item = list[i];
                    item.parent = targetPillars.childParent;
                    item.SetSiblingIndex(0);
                    item.localEulerAngles = Vector3.zero;
                    targetTfs.Add(list[i]);
                    // Only X is zeroed here; the ring then drops straight to its slot.
                    item.DOLocalMoveX(0, 0.3f).OnComplete(() =>
                    {
                        float position = pillarsPos * 0.35f;
                        Vector3 targetPos = new Vector3(0, position, 0);
                        Vector3 bouncePos = new Vector3(0, position + offset, 0);
                        item.DOLocalMove(targetPos, 0.3f).OnComplete(() =>
                        {
                            item.DOLocalMove(bouncePos, 0.1f).OnComplete(() =>
                            {
                                item.DOLocalMove(targetPos, 0.1f);
                            });
                            PlayAudio(0);
                        });
                        pillarsPos++;
                    });
                }
            }

            // Removal happens after the loops so the indexes used above stay valid while rings are
            // taken from the list.
            foreach (var item in targetTfs)
            {
                if (list.Contains(item))
                {
                    list.Remove(item);
                }
            }

            TolosUtility.SendShakeEvent();
            //对第一个游戏对象进行掉落操作
            yield return new WaitForSeconds(0.5f);

            List<Transform> childList = currentPillars.childList;

            var count = childList.Count - 1;
            // Walks from the last entry up, so the last ring sits at y 0 and earlier ones above
            // it. With three left (count 2), entries 2, 1 and 0 go to 0, 0.35 and 0.7, with delays
            // of 0, 0.02 and 0.04 s.
            for (int i = count; i >= 0; i--)
            {
                var item = childList[i];
                float position = (count - i) * 0.35f;
                item.DOLocalMoveY(position, 0.3f).SetDelay((count - i) * 0.02f).OnComplete(() =>
                {
                    Vector3 targetPos = new Vector3(0, position, 0);
                    Vector3 bouncePos = new Vector3(0, position + offset, 0);
                    item.DOLocalMove(bouncePos, 0.1f).OnComplete(() =>
                    {
                        item.DOLocalMove(targetPos, 0.1f);
                    });

                });
            }
            // InitObj must follow the reparenting: it rebuilds both pillars' childList from the
            // hierarchy and clears the selection, so the next click starts fresh.
            InitObj();

            // Results come from childParent counts, which already reflect the move while landing
            // tweens still run; every pillar has to report isResult for a win.
            bool iswin = true;
            for (int i = 0; i < pillarsList.Count; i++)
            {
                pillarsList[i].CheckResult();
                if (pillarsList[i].isResult == false)
                {
                    iswin = false;
                }
            }
            if (iswin)
            {
                GameListState(false);
                StartCoroutine(LoadEffects());
                Debug.Log("游戏胜利！" + string.Format("已有金币：{0}，当前关卡获得金币:{1}，共有：{2}", goldValue, currentGold, (goldValue + currentGold)));
            }
            else
            {
                // No win: input comes back after 0.1 s.
                StartCoroutine(ShowList()); //介绍完成
            }
        }
    }

    IEnumerator ShowList()
    {
        yield return new WaitForSeconds(0.1f);
        GameListState(true);
    }

    /// <summary>
    /// Saves the next level and the summed gold, takes up the next level's boost, process and award,
    /// slides the old board out and the pre-built board in. CreateTemp must have filled tempList
    /// first.
    /// </summary>
    public void VictoryContinueAction()
    {
        currentLevel += 1;
        // Gold is re-read from PlayerPrefs, so the saved total is the base; currentGold here is
        // still the finished level's award.
        goldValue = PlayerPrefs.GetInt("Gold") + currentGold;
        PlayerPrefs.SetInt("Level", currentLevel);
        PlayerPrefs.SetInt("Gold", goldValue);
        gamePanel.ShowLevel(currentLevel);
        // currentLevel is 1-based and the list 0-based, so level 4 reads levels[3]; this is the
        // same levels[currentLevel] entry CreateTemp built before the increment.
        boost = levelData.levels[currentLevel - 1].boost;
        process = levelData.levels[currentLevel - 1].process;
        currentGold = levelData.levels[currentLevel - 1].award;

        // The old board slides 30 units left, is destroyed and mainPos is recentred. The new board
        // slides from x 30 to 0, its pillars move under mainPos, and outsidePos returns to x 30
        // for the next CreateTemp.
        mainPos.DOLocalMoveX(-30, 0.5f).OnComplete(() =>
        {
            for (int i = 0; i < mainPos.childCount; i++)
            {
                Destroy(mainPos.GetChild(i).gameObject);
            }
            mainPos.localPosition = Vector3.zero;
        });
        outsidePos.DOLocalMoveX(0, 0.5f).OnComplete(() =>
        {
            pillarsList = tempList;
            for (int i = 0; i < pillarsList.Count; i++)
            {
                pillarsList[i].transform.parent = mainPos;
            }
            outsidePos.localPosition = new Vector3(30, 0, 0);
        });
    }

    /// <summary>
    /// Both currentObj and targetObj must be set; InitData also resets each pillar's lifted flag.
    /// </summary>
    public void InitObj()
    {
        currentObj.GetComponent<GamePillars>().InitData();
        targetObj.GetComponent<GamePillars>().InitData();
        currentObj = null;
        targetObj = null;
    }

    /// <summary>
    /// Three copies of the effects prefab play for 4 s before the victory panel and clip 2 appear,
    /// and are destroyed 3 s later.
    /// </summary>
    IEnumerator LoadEffects()
    {
        var ef1 = Instantiate(effects, new Vector3(0, 1.5f, -7), Quaternion.identity);
        var ef2 = Instantiate(effects, new Vector3(0, -1.5f, -7), Quaternion.identity);
        var ef3 = Instantiate(effects, new Vector3(0, 0, -7), Quaternion.identity);

        yield return new WaitForSeconds(4f);

        victoryPanel.SetActive(true);

        PlayAudio(2);

        yield return new WaitForSeconds(3f);

        Destroy(ef1);
        Destroy(ef2);
        Destroy(ef3);
    }

    /// <summary>
    /// Rebuilds the current level's board from scratch: old pillars are destroyed first, then one
    /// prefab per row is chosen by its tall value, so tall 1 uses pillarsGames[0].
    /// </summary>
    public void InstantiatePillars()
    {
        for (int i = 0; i < pillarsList.Count; i++)
        {
            Destroy(pillarsList[i].gameObject);
        }

        pillarsList = new List<GamePillars>();

        var length = levelData.levels[currentLevel - 1].rows.Count;
        PlaneCtrl.instance.JudgePlane(length);
        boost = levelData.levels[currentLevel - 1].boost;
        process = levelData.levels[currentLevel - 1].process;
        currentGold = levelData.levels[currentLevel - 1].award;

        // GetPosition also fills xRotates, so it must run before the loop reads xRotates[i].
        List<Vector3> list = GetPosition(length);
        for (int i = 0; i < levelData.levels[currentLevel - 1].rows.Count; i++)
        {
            int tall = levelData.levels[currentLevel - 1].rows[i].tall;
            int target = levelData.levels[currentLevel - 1].rows[i].target;
            int circle = levelData.levels[currentLevel - 1].rows[i].circle;
            GameObject obj = Instantiate(pillarsGames[tall - 1], mainPos);
            GamePillars gamePillars = obj.GetComponent<GamePillars>();
            gamePillars.transform.localPosition = list[i];
            gamePillars.transform.localEulerAngles = new Vector3(xRotates[i], 0, 0);
            gamePillars.SetValue(target, circle, tall);
            pillarsList.Add(gamePillars);
        }
    }

    /// <summary>
    /// Builds the next level under outsidePos. Past the last level it wraps: currentLevel becomes 0
    /// and the saved level, gold and progress reset, so levels[0] is built and the following
    /// increment in VictoryContinueAction lands on level 1.
    /// </summary>
    public void CreateTemp()
    {
        if (currentLevel + 1 > levelData.levels.Count)
        {
			currentLevel = 0;
			PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.SetInt("Gold", 0);
            PlayerPrefs.SetFloat("process",0);
            victoryPanel.GetComponent<VictoryPanel>().ScheduleImg.fillAmount = 0;
        }
        tempList = new List<GamePillars>();
        var length = levelData.levels[currentLevel].rows.Count;
        PlaneCtrl.instance.JudgePlane(length);
        List<Vector3> list = GetPosition(length);
        for (int i = 0; i < levelData.levels[currentLevel].rows.Count; i++)
        {
            int tall = levelData.levels[currentLevel].rows[i].tall;
            int target = levelData.levels[currentLevel].rows[i].target;
            int circle = levelData.levels[currentLevel].rows[i].circle;
            GameObject obj = Instantiate(pillarsGames[tall - 1], outsidePos);
            GamePillars gamePillars = obj.GetComponent<GamePillars>();
            gamePillars.transform.localPosition = list[i];
            gamePillars.transform.localEulerAngles = new Vector3(xRotates[i], 0, 0);
            gamePillars.SetValue(target, circle, tall);
            tempList.Add(gamePillars);
        }
    }

    /// <summary>
    /// Layouts are indexed by pillar count minus 2, so entry 0 serves a 2-pillar level and p below
    /// 2 has no entry. The entry's transform list is appended columnCount times, and the shown
    /// callers read only the first rows-count positions.
    /// </summary>
    private List<Vector3> GetPosition(int p)
    {
        List<Vector3> list = new List<Vector3>();
        xRotates = new List<float>();
        for (int i = 0; i < posData.columnCounts[p - 2].columnCount; i++)
        {
            for (int j = 0; j < posData.columnCounts[p - 2].transform.Count; j++)
            {
                Vector3 pos = new Vector3(
                    posData.columnCounts[p - 2].transform[j].posx,
                    posData.columnCounts[p - 2].transform[j].posy,
                    posData.columnCounts[p - 2].transform[j].posz
                );
                list.Add(pos);
                xRotates.Add(posData.columnCounts[p - 2].transform[j].rotx);
            }
        }

        return list;
    }

    /// <summary>
    /// Sets isStaet on every pillar in pillarsList, and pillars ignore clicks while it is false;
    /// pillars still in tempList are not touched.
    /// </summary>
    public void GameListState(bool isStaet)
    {
        for (int i = 0; i < pillarsList.Count; i++)
        {
            pillarsList[i].isStaet = isStaet;
        }
    }

    /// <summary>
    /// Clip 0 plays on each ring landing and clip 2 on victory.
    /// </summary>
    public void PlayAudio(int index)
    {
        GetComponent<AudioSource>().clip = audioClips[index];
        GetComponent<AudioSource>().Play();
    }
}
