/*
 * Ground line for an exit path, also run in the editor. SetPathTexture swaps the base texture on
 * the instanced ground-line material.
 */
using UnityEngine;
using System.Linq;
using ReadOnlyGameConfiguration;

[ExecuteAlways]
public class ExitLineView : BaseLineView
{
    [SerializeField] private MeshRenderer exitLineMesh;

    public void SetPathTexture(Texture2D texture)
    {
        exitLineMesh.materials.First(x => x.name == "mat_line_ground (Instance)").SetTexture("_BaseMap", texture);
    }
}
