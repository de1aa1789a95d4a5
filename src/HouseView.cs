/*
 * Raises onPhonePickedUp whenever OnPhone is called.
 */
using System;
using strange.extensions.mediation.impl;

public class HouseView : View
{
    public event Action onPhonePickedUp = () => { };

    public void OnPhone()
    {
        onPhonePickedUp();
    }
}
