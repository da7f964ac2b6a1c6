/*
 * Horizontal snapping carousel on ScrollRect: Start finds the child named "GameObject" under
 * content and lays its children out at a fixed step, Update eases toward a snap target and scales
 * each child by its distance from the scroll position, and drag callbacks pause easing and choose
 * the nearest child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public sealed class ScrollRectList : ScrollRect
{
    private Transform scrollTrans;
    private RectTransform scrollRectTrans;
    private bool isDrag;
    private Vector2 target;
    public Vector2 cellSize = new Vector2(250, 360f);
    public float spaceingX = -8;
    public float betweenScale = 1.2f;

    public void InitScrollList()
    {
        content.offsetMin = new Vector2(0, content.offsetMin.y);
        float normalize = 1f / scrollTrans.childCount;
        float scale = 0;
        // With scale fixed at 0 this is the scale of a neighbour one step from centre; for 4
        // children, 1 - 0.25*1.2 = 0.7, and with width 250 the step is (175+250)/2 - 8 = 204.5.
        float unitScale = 1 - (Mathf.Abs(normalize - scale)) * betweenScale;
        float unitWidth = ((unitScale * cellSize.x + cellSize.x) / 2) + spaceingX;

        for (int i = 0; i < scrollTrans.childCount; i++)
        {
            scrollTrans.GetChild(i).localPosition = Vector3.right * unitWidth * i;
        }
        content.offsetMax = new Vector2(unitWidth * scrollTrans.childCount, content.offsetMax.y);
        // Shifts the holder left by half its total span.
        scrollRectTrans.anchoredPosition3D = Vector3.left * content.offsetMax.x / 2;
    }

    protected override void Start()
    {
        base.Start();
        scrollTrans = content.transform.Find("GameObject");
        scrollRectTrans = scrollTrans.GetComponent<RectTransform>();
        InitScrollList();
    }

    private void Update()
    {
        if (!isDrag)
        {
            // Moves a fraction of the gap each frame; target stays at zero until the first drag
            // ends.
            normalizedPosition = Vector2.Lerp(normalizedPosition, target, Time.deltaTime * 5);
        }

        if (scrollTrans)
        {
            for (int i = 0; i < scrollTrans.childCount; i++)
            {
                scrollTrans.GetChild(i).localScale = Vector3.one * GetElementScale(i);
            }
        }
    }

    private float GetElementScale(int index)
    {
        float normalize = 1f / scrollTrans.childCount;
        float normalizePosition = normalizedPosition.x;
        float itemNormalize = index * normalize;
        // Scale drops by betweenScale per unit of normalized distance: child 2 of 4 seen from
        // position 0 gets 1 - 0.5*1.2 = 0.4.
        return 1 - (Mathf.Abs(normalizePosition - itemNormalize)) * betweenScale;
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        base.OnBeginDrag(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        target = new Vector2(Mathf.Clamp(normalizedPosition.x, 0.0f , 1.0f), normalizedPosition.y);
        Transform scrollTrans = content.transform.Find("GameObject");

        // Clamped target and item positions both lie in 0..1, so 1 bounds the distance; strict
        // less-than keeps the earlier of tied children.
        float closestDistance = 1f;
        float index = 0;

        for (int i = 0; i < scrollTrans.transform.childCount; i++)
        {
            float itemPosition = 1f / scrollTrans.transform.childCount * i;
            float distance = Mathf.Abs(target.x - itemPosition);

            if (distance < closestDistance)
            {
                closestDistance = distance;
                index = i;
            }
        }
        // With 4 children a drop at 0.6 picks index 2, so the target becomes 0.5.
        target = new Vector2(1f / scrollTrans.transform.childCount * index, normalizedPosition.y);
    }
}
