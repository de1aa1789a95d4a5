/*
 * Base screen view whose Show and Hide report completion at once; subclasses animate first and
 * then call them.
 */
using strange.extensions.mediation.impl;

public class UIScreenView : View
{
	public event System.Action onShown = delegate {};
	public event System.Action onHidden = delegate {};

	public virtual void Show()
	{
		onShown();
	}

	public virtual void Hide()
	{
		onHidden();
	}

	public virtual void CancelCurrentTransition()
	{

	}
}
