/*
 * Data for one selectable partner: name, age and picture sprite.
 */
using UnityEngine;

[System.Serializable]
public class Partner
{
    public string name;
    public int age;
    public Sprite spriteImage;
}
