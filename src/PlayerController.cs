/*
 * Holds the shared dead flag, which RespwanPlayer clears, and declares a static CreateNewWay
 * event.
 */
using System;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static bool isPlayerDead;
    public static event EventHandler CreateNewWay;

    public void RespwanPlayer()
    {
        isPlayerDead = false;
    }
}
