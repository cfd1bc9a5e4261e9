/*
 * Snaps a horizontally scrolled store panel to its nearest page. From the panel's position it also
 * picks the random-box tier, shows that tier's doc and pushes the price and catalog into the
 * StoreBuy on scriptStore on every frame. StartDrag and EndDrag switch between snapping and
 * direction tracking.
 */
using UnityEngine;

public class ScrollRectStore : MonoBehaviour
{
  public RectTransform panel;
  public RectTransform[] pagesStore;
  public RectTransform center;
  public RectTransform otherCenter;

  public float[] distance;
  public float[] otherDistance;
  private bool dragging = false;
  private int pagesDistance;
  private int minPagesNum;
  private int pagesLenght;
  private float minDistance;
  private float startPos;

  [Header("Docs")]
  public GameObject[] docs;
  public int itemType;

  private float positionX;
  private string direction;

  void Start()
  {
    pagesLenght = pagesStore.Length;
    distance = new float[pagesLenght];
    otherDistance = new float[pagesLenght];
    // Page spacing comes from the first two pages, so at least two are needed; pages at 0 and 1080
    // give 1080, truncated to int.
    pagesDistance = (int)Mathf.Abs(pagesStore[1].anchoredPosition.x - pagesStore[0].anchoredPosition.x);
    startPos = panel.transform.position.x;
  }

  void Update()
  {
    for (int i = 0; i < pagesStore.Length; i++)
    {
      // After a leftward drag, distances are measured from otherCenter; otherwise they are
      // measured from center.
      if (direction == "left")
      {
        distance[i] = Mathf.Abs(otherCenter.transform.position.x - pagesStore[i].transform.position.x);
      }
      else
      {
        distance[i] = Mathf.Abs(center.transform.position.x - pagesStore[i].transform.position.x);
      }
    }
    minDistance = Mathf.Min(distance);

    // Keeps the last page found at the minimum distance, so a tie goes to the higher index.
    for (int i = 0; i < pagesStore.Length; i++)
    {
      if (minDistance == distance[i])
      {
        minPagesNum = i;
      }
    }
    // When not dragging, the current x is recorded as DirectionTest's reference and the panel
    // eases toward page minPagesNum; for example, page 2 at spacing 1080 targets -2160.
    if (!dragging)
    {
      positionX = panel.position.x;
      LerpToPages(minPagesNum * -pagesDistance);
    }
    else
    {
      direction = DirectionTest();
    }

    // Tiers are chosen by the world-x offset from the start position. With a width of 1080 the
    // bounds are startPos-540 and startPos-1620, since the halving is integer division done first.
    if (panel.transform.position.x > startPos - Screen.width / 2)
    {
      docs[0].SetActive(true);
      docs[1].SetActive(false);
      docs[2].SetActive(false);

      itemType = 0;
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().randomPrice = 200;
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().randomCatalogVersion = "Random Common";
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().pricePurple1.text = "200";
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().pricePurple2.text = "200";
    }
    else if (panel.transform.position.x <= startPos - Screen.width / 2 && panel.transform.position.x > startPos - Screen.width / 2 * 3)
    {
      docs[0].SetActive(false);
      docs[1].SetActive(true);
      docs[2].SetActive(false);

      itemType = 1;
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().randomPrice = 400;
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().randomCatalogVersion = "Random Rare";
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().pricePurple1.text = "400";
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().pricePurple2.text = "400";
    }
    else
    {
      docs[0].SetActive(false);
      docs[1].SetActive(false);
      docs[2].SetActive(true);

      itemType = 2;
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().randomPrice = 800;
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().randomCatalogVersion = "Random Legendary";
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().pricePurple1.text = "800";
      GameObject.Find("scriptStore").GetComponent<StoreBuy>().pricePurple2.text = "800";
    }
  }

  void LerpToPages(int position)
  {
    // t is deltaTime*10, so at 60 fps the panel covers about a sixth of the remaining gap each
    // frame and slows as it nears the target.
    float newX = Mathf.Lerp(panel.anchoredPosition.x, position, Time.deltaTime * 10f);
    Vector2 newPosition = new Vector2(newX, panel.anchoredPosition.y);

    panel.anchoredPosition = newPosition;
  }

  public void StartDrag()
  {
    dragging = true;
  }
  public void EndDrag()
  {
    dragging = false;
  }

  /// <summary>
  /// Compares against positionX from the last frame without dragging; an equal position counts as
  /// right.
  /// </summary>
  private string DirectionTest()
  {
    if (panel.transform.position.x < positionX)
    {
      return "left";
    }
    return "right";
  }
}
