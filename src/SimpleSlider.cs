using DG.Tweening;
using UnityEngine;

public class SimpleSlider: MonoBehaviour
{
	public GameObject back;
	public GameObject front;
	public GameObject mask;
	public float barHeight;
	float _min;
	float _val;
	float _max = 1f;

	public float min
	{
		get
		{
			return _min;
		}
		set
		{
			_min = value;
			UpdateImages();
		}
	}

	public float max
	{
		get
		{
			return _max;
		}
		set
		{
			_max = value;
			UpdateImages();
		}
	}

	public float val
	{
		get
		{
			return _val;
		}
		set
		{
			_val = value;
			UpdateImages();

		}
	}

	void UpdateImages()
	{
		// Example: barHeight 100, min 0, max 1, val 0.25 puts the mask at y = -75.
		float range = max - min;
		// val is not clamped, so a value outside min to max moves the mask past the bar's ends.
		float barY = -barHeight + (barHeight * ((val - min) / range));
		// Each setter starts a new half-second out-sine tween toward the new position.
		mask.transform.DOLocalMoveY(barY, 0.5f).SetEase(Ease.OutSine);
	}
}
