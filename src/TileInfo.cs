using UnityEngine;

/*
Contains what type of tile it is (in case I need to look it up): Used for setting transition tiles and blocked tile colours (at least right now)
Should have the tile be as close to empty since this gets attached to the tile at tilemaker
Also determines if the tile should have spawnpoints
*/
public class TileInfo : MonoBehaviour {
    /// <summary>
    /// Only the exact string "transitional" is special; TileMaker then colours the blocked tile
    /// from prevType.
    /// </summary>
    public string type; // some very few tiles are "transitional", which is kinda the roundabout hard coded way of making transition tiles
    public string prevType; // the type the tile could potentially would have willed off of
    /// <summary>
    /// When true, TileMaker hands child 0 of the tile to the enemy spawner.
    /// </summary>
    public bool hasSpawnPoints; // if this tile has spawnpoints or not
}
