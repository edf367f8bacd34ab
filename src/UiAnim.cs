/*
 * Slides a UI element by animating its RectTransform pivot. On enable, it offsets the pivot by
 * delay in the AppearFrom direction and eases it back, so the element slides in. Animate instead
 * eases from the current pivot toward that offset and deactivates the object at the end. isAnim
 * stops a second Animate from overlapping a running one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UiAnim : MonoBehaviour
{

    public enum dir { Top, Bottom, Left, Right }
    public dir AppearFrom;
    RectTransform rect;
    public float delay;
    public float speed;
    public bool Itallic;
    bool relocate;
    bool isAnim;


    void OnEnable()
    {
        relocate = true;
        rect = GetComponent<RectTransform>();
        StartCoroutine(txtAnim());
    }


    public void Animate()
    {
        if (!isAnim)
        {
            relocate = false;
            StartCoroutine(txtAnim());
        }
    }

    IEnumerator txtAnim()
    {
        isAnim = true;
        if (Itallic)
        {
            rect.GetComponent<Text>().fontStyle = FontStyle.Italic;
        }
        // pos is the target: the original pivot when sliding in, the offset pivot when sliding
        // out.
        var pos = rect.pivot;
        if (relocate)
        {
            switch (AppearFrom)
            {
                case dir.Top:
                    rect.pivot = pos + new Vector2(0, delay);
                    break;
                case dir.Bottom:
                    rect.pivot = pos + new Vector2(0, -delay);
                    break;
                case dir.Left:
                    rect.pivot = pos + new Vector2(delay, 0);
                    break;
                case dir.Right:
                    rect.pivot = pos + new Vector2(-delay, 0);
                    break;
            }
        }
        else
        {
            switch (AppearFrom)
            {
                case dir.Top:
                    pos = pos + new Vector2(0, delay);
                    break;
                case dir.Bottom:
                    pos = pos + new Vector2(0, -delay);
                    break;
                case dir.Left:
                    pos = pos + new Vector2(delay, 0);
                    break;
                case dir.Right:
                    pos = pos + new Vector2(-delay, 0);
                    break;
            }
        }
        float dist = 1;
        // Each step moves speed/10 of the remaining distance and waits two frames, ending within
        // 0.01 of the target. With speed 1 and a distance of 1, that takes about 45 steps.
        while (dist > 0.01f)
        {
            dist = Mathf.Abs(Vector3.Distance(rect.pivot, pos));
            rect.pivot = Vector3.Lerp(rect.pivot, pos, speed / 10);
            yield return 0;
            yield return null;
        }
        // Sliding in leaves the object active and sliding out hides it. The pivot is then reset to
        // the centre.
        gameObject.SetActive(relocate);
        rect.pivot = new Vector2(.5f, .5f);
        if (Itallic)
        {
            rect.GetComponent<Text>().fontStyle = FontStyle.Normal;
        }
        isAnim = false;
    }
}
