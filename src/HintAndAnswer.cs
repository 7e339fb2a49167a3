/*
 * Asset linking a game progress flag to a list of sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintAndAnswer : ScriptableObject
{
    public GameFlag RelatedFlag;
    public List<Sprite> SpriteList= new List<Sprite>();
}
