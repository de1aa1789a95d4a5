/*
 * Shows the current item's id in a Text, or empty text for null, and forwards taps carrying an
 * item id to onItemTapped.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class HiddenObjectView : View
{
    public event Action<string> onItemTapped = id => { };

    public Text currentItemText;

    public void ShowItem(HiddenObjects.Item item)
    {
        currentItemText.text = item != null ? item.id : string.Empty;
    }

    public void OnItemTapped(string itemId)
    {
        onItemTapped(itemId);
    }
}
