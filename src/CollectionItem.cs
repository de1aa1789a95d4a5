/*
 * Drives one collection slot in the UI. It shows an item's sprite, tints a locked toggle by its
 * active state, and plays highlight and bounce tweens with particles.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CollectionItem: MonoBehaviour
{
	public Image background;
	public DOTweenAnimation highlightAnimation;
	public DOTweenAnimation checkmarkAnimation;
	public GameObject checkMark;
	public GameObject particles;
	bool _isActive;
	ColorBlock inactiveColors;

	void Awake()
	{
		// Particles stay hidden until Highlight turns them on.
		particles.SetActive(false);
	}

	void Start()
	{
		inactiveColors = new ColorBlock();
		inactiveColors.normalColor = new Color(0f, 0f, 0f, 0.75f);
		inactiveColors.disabledColor = Color.white;

		// Force scale to one since this appears to be changed by OpenTween when the tween is destroyed
		transform.localScale = Vector3.one;
	}

	public bool IsActive
	{
		get
		{
			return _isActive;
		}
		set
		{
			_isActive = value;
			// The toggle is always left non-interactable, so its disabled tint is what shows:
			// black at 75% alpha when inactive, white when active.
			gameObject.GetComponent<Toggle>().isOn = value;
			gameObject.GetComponent<Toggle>().interactable = false;
			ColorBlock colors = gameObject.GetComponent<Toggle>().colors;
			if (!_isActive)
			{
				colors.disabledColor = new Color(0f, 0f, 0f, 0.75f);
			}
			else
			{
				colors.disabledColor = Color.white;
			}
			gameObject.GetComponent<Toggle>().colors = colors;
		}
	}

	public void SetItem(string id)
	{
		// Loads the prefab at Resources/Prefabs/Items/<id> and copies the sprite of its first
		// child SpriteRenderer into the background at native size.
		GameObject item = (GameObject) GameObject.Instantiate(Resources.Load("Prefabs/Items/" + id));

		background.sprite = item.GetComponentInChildren<SpriteRenderer>().sprite;
		background.SetNativeSize();

		// The spawned item is parented under the background.
		item.transform.parent = background.transform;
	}

	public void Highlight()
	{
		// Keeps x and y but moves the slot to z = -10 before it scales up.
		Vector3 zoomedPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -10f);
		gameObject.transform.position = zoomedPosition;

		highlightAnimation.DOPlayById("scale_up");
		particles.SetActive(true);
		particles.GetComponent<ParticleSystem>().Play();
	}

	public void Bounce()
	{
		highlightAnimation.DOPlayById("bounce");
	}
}
