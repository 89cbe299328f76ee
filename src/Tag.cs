/*
 * Enumerates tag names, beginning with Unity's seven built-in tags and followed by game-specific
 * ones; the component itself has no behaviour.
 */
using UnityEngine;

public class Tag : MonoBehaviour
{ 
    public enum TagName {
        Untagged,
        Respawn,
        Finish,
        EditorOnly,
        MainCamera,
        Player,
        GameController,
        Floor,
        Wall,
        SmallBox,
        Pikes,
        LargeBox,
        BearTrap,
        TNTBarrel,
        CircularSaw,
        CrackedPlank,
        Stomper,
        ChainSaw,
        Dog,
        TNTBarrelBox};
}
