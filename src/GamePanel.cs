/*
 * Declares an empty Unity component with no fields or behaviour of its own.
 */
using UnityEngine;
using NG;
using static NG.NGGUI;

public class GamePanel : MonoBehaviour
{
}
