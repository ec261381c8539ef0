/*
 * Shows one row per soldier with its offline damage, ranked highest first. Init runs first, then
 * SetList once per soldier; when the rows reach the soldier count they are sorted by damage and
 * restriped. With no title, Init destroys the rows and they are rebuilt. With a title, OnDisable
 * collects the existing rows and SetList reuses them in order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OutlineListPanel : MonoBehaviour
{
    Button closeBtn;
    Text text;
    public string title;
    Object _outlineGrid;
    Transform content;
    Color[] colors = new Color[2] {new Color(0.25f, 0.25f, 0.3f, 1), new Color(0.3f, 0.3f, 0.4f, 1)};
    bool whichColor = true;

    List<OutlineGrid> grids = new List<OutlineGrid>();

    List<OutlineGrid> rankGrids = new List<OutlineGrid>();

    void Awake()
    {
        closeBtn = transform.Find("bg/closeBtn").GetComponent<Button>();
        text = transform.Find("bg/Text").GetComponent<Text>();
        closeBtn.onClick.AddListener(() => {
            transform.DOScale(0, 0.3f).SetEase(Ease.InQuad).onComplete = () => {
                gameObject.SetActive(false);
            };
        });
    }

    private void OnEnable()
    {
        if (string.IsNullOrEmpty(title))
        {
            text.text = Manager.instace.baseLanguage[51];
        }
        else
        {
            text.text = title;
        }

        transform.localScale = Vector3.zero;
        transform.DOScale(1, 0.3f).SetEase(Ease.OutQuad);
    }

    public void SetList(Sprite soldierSprite, string name, long damage)
    {
        if (_outlineGrid == null)
        {
            // The row prefab is loaded once and cached.
            _outlineGrid = Resources.Load("Prefab/outlineGrid", typeof(Object));
        }
        OutlineGrid grid;
        if (string.IsNullOrEmpty(title) || grids.Count == 0)
        {
            grid = (Instantiate(_outlineGrid, content) as GameObject).GetComponent<OutlineGrid>();
        }
        else
        {
            grid = grids[0];
            grids.RemoveAt(0);
        }
        grid.SetInfo(whichColor ? colors[0] : colors[1], soldierSprite, name, damage);
        whichColor = !whichColor;

        rankGrids.Add(grid);
        // Sorting runs once the batch holds as many rows as there are soldiers.
        if (rankGrids.Count == Manager.instace.soldierInfoItemList.Count)
        {
            for (int i = 0; i < rankGrids.Count; ++i)
            {
                for (int j = 0; j < rankGrids.Count - i - 1; ++j)
                {
                    // This is a descending bubble sort. Each swap also puts the lower row into the
                    // higher row's sibling slot, which swaps the two adjacent children so the
                    // layout follows the list. Damages 5 then 9 end as 9 then 5.
                    if (rankGrids[j + 1].damage > rankGrids[j].damage)
                    {
                        OutlineGrid temp = rankGrids[j];
                        rankGrids[j] = rankGrids[j + 1];
                        rankGrids[j + 1] = temp;
                        rankGrids[j + 1].transform.SetSiblingIndex(rankGrids[j].transform.GetSiblingIndex());
                    }
                }
            }
            // Striped again in the sorted order.
            for (int i = 0; i < rankGrids.Count; ++i)
            {
                rankGrids[i].GetComponent<Image>().color = colors[i % 2];
            }
            rankGrids.Clear();
        }
    }

    public void Init()
    {
        whichColor = true;
        // Found here because SetList creates rows under content, so Init has to run before it.
        if (content == null)
        {
            content = transform.Find("bg/view/content");
        }
        if (string.IsNullOrEmpty(title))
        {
            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // this loop and every child is reached.
            for (int i = 0; i < content.childCount; i++)
            {
                Destroy(content.GetChild(i).gameObject);
            }
        }
    }

    private void OnDisable()
    {
        if (!string.IsNullOrEmpty(title))
        {
            for (int i = 0; i < content.childCount; i++)
            {
                grids.Add(content.GetChild(i).GetComponent<OutlineGrid>());
            }
        }
    }
}
