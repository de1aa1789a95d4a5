using System;
using UnityEngine;

/// <summary>
/// Raises onBackButtonPressed when the back key (Escape) goes down.
/// </summary>
public class BackButtonService : MonoBehaviour
{
    public event Action onBackButtonPressed = delegate {};

    public void Setup()
    {
        Debug.Log("[BackButtonService::Setup] Listening for the back button");
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("[BackButtonService::Update] Back button pressed");
            onBackButtonPressed();
        }
    }
}
