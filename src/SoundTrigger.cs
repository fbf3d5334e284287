/*
 * An empty MonoBehaviour; attaching it adds no behaviour to the object.
 */
using System;

using UnityEngine;

[Serializable]
public class SoundTrigger : MonoBehaviour {
}
