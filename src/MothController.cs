using System;
using UnityEngine;

// The moth's flight control: its callers only switch it off and on, and what it does is not in this project.
[Serializable]
public class MothController : MonoBehaviour
{
}
