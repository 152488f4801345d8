// The host's part: a button that the example presses by name, calling what the scene wired to it.
using System;
using UnityEngine;

public class Button : MonoBehaviour
{
	public Action onClick;
}
