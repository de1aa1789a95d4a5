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
	float range = 1f;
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

	void Start()
	{
		// range is computed once here, so later changes to min or max leave it unchanged.
		range = max - min;
	}

	void UpdateImages()
	{
		// Example: barHeight 100, range 1, val 0.25 puts the mask at y = -75.
		float barY = -barHeight + (barHeight * (val / range));
		mask.transform.DOLocalMoveY(barY, 0.5f).SetEase(Ease.OutSine);
	}
}
