/*
 * Drags a transform sideways with one finger. A touch that begins stores its world position, and
 * each move shifts the object by the world-space x change since the last sample, then clamps it.
 * The y coordinate is left unchanged.
 */
using UnityEngine;

public class CityTapMove : MonoBehaviour
{
	[SerializeField]
	private Transform thisTrn;
	
	[SerializeField]
	private Transform boxRpos;
	[SerializeField]
	private Transform boxLpos;
	Vector2 initMousePos;
	float PreTouchDistance;
	float NowTouchDistance;
	float SizePer;
	float SizeMin = 1f;

	void Update()
    {
        if (Input.touchCount == 1)
        {
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			if (touch.phase == TouchPhase.Began)
			{
				OnMouseDown();
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				OnMouseDrag();
			}
        }
    }

    void ZoomOut()
    {
        Debug.Log("ZoomOut");
        thisTrn.localScale = new Vector2(thisTrn.localScale.x - 0.1f, thisTrn.localScale.y - 0.1f);
        // Clamps at the lower bound: from scale 1.05, one step gives 0.95, which is reset to
        // exactly 1.
        if (thisTrn.localScale.x <= 1f)
        {
            thisTrn.localScale = Vector3.one;
        }
    }

    void ZoomIn()
    {
        Debug.Log("ZoomIn");
        thisTrn.localScale = new Vector2(thisTrn.localScale.x + 0.1f, thisTrn.localScale.y + 0.1f);
        if (thisTrn.localScale.x >= 2f)
        {
            thisTrn.localScale = Vector3.one * 2f;
        }
    }

    void SizeCal()
    {
        Debug.Log("SizeCal");
    }

	void OnMouseDown()
	{
		initMousePos = Input.mousePosition;
		initMousePos = Camera.main.ScreenToWorldPoint(initMousePos);
	}

	void OnMouseDrag()
	{
		Vector2 mousePosition = Input.mousePosition;
		mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

		Vector2 dist = mousePosition - initMousePos;

		// The anchor moves to the current point, so the next drag frame adds only its own delta
		// instead of the total since the touch began.
		initMousePos = Input.mousePosition;
		initMousePos = Camera.main.ScreenToWorldPoint(initMousePos);
		thisTrn.position = new Vector2(Mathf.Clamp(thisTrn.position.x + dist.x, -4.5f, 4.5f), thisTrn.position.y);
		
		// A second clamp, in local space, holds x within -160 to 160 after the world clamp to -4.5
		// to 4.5.
		if (thisTrn.localPosition.x >= 160f)
		{
			thisTrn.localPosition = new Vector2(160f, thisTrn.localPosition.y);
		}
		else if (thisTrn.localPosition.x <= -160f)
		{
			thisTrn.localPosition = new Vector2(-160f, thisTrn.localPosition.y);
		}
	}
}
