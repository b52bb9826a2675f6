/*
 * Base for ScriptableObjects that must supply their own Reset.
 */
using UnityEngine;

public abstract class ResettableScriptableObject :  ScriptableObject {

    public abstract void Reset();
}
