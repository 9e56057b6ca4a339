using System;
using UnityEngine;

// The moth's fire: its caller only switches it on, and what it does is not in this project.
[Serializable]
public class MothFire : MonoBehaviour
{
}
