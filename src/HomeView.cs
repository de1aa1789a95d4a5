/*
 * Home screen view. Show and Hide toggle the content object before the base class runs. Three
 * public methods raise the button events, which start with empty handlers, so raising them needs
 * no null check.
 */
using System;
using UnityEngine;

public class HomeView : UIScreenView
{
    public event Action onParentArea = () => { };
    public event Action onSettings = () => { };
    public event Action onHouse = () => { };

    public GameObject content;

    public override void Show()
    {
        content.SetActive(true);
        base.Show();
    }

    public override void Hide()
    {
        content.SetActive(false);
        base.Hide();
    }

    public void OnParentArea()
    {
        onParentArea();
    }

    public void OnSettings()
    {
        onSettings();
    }

    public void OnHouse()
    {
        onHouse();
    }
}
