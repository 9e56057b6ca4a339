using System;
using UnityEngine;

// The team screen: HelpGUI's background, picture (the team's names) and back button, with textures of its own.
[Serializable]
public class NameGUI : HelpGUI
{
}
