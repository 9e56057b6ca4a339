using System;
using UnityEngine;

// The moth's camera: its callers only switch it off and on, and what it does is not in this project.
[Serializable]
public class MothCamera : MonoBehaviour
{
}
