/*
 * Data asset for one organ: its name, description, mesh, material, scale and sprite.
 */
using UnityEngine;

public class Organ : ScriptableObject
{
    public string OrganName;
    public string OrganDescription;
    public Mesh OrganMesh;
    public Material OrganMaterial;
    public Vector3 OrganScale;
    public Sprite OrganSprite;
}
