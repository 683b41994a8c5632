/*
 * Holds one material reference, PcMaterial, and has no behavior of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class ReplaceMaterialOnPc : MonoBehaviour
{
    public Material PcMaterial;
}
