using UnityEngine;

/// <summary>
/// Builds the endless floor one tile beside another, choosing from the list for gm.levelProgress.
/// The first tile of a level is its transition tile and later ones are random. Old tiles are
/// replaced by coloured blocked tiles, five at a time.
/// </summary>
public class TileMaker : MonoBehaviour {

    [Header("Tile Lists")]
    public GameObject[] tilesList;
    public GameObject[] officeTilesTwo;
    public GameObject[] warehouseTilesList;
    public GameObject[] hardTilesList;
    public GameObject[] LabTilesList;
    public GameObject[] prehardTilesList;
    public GameObject[] executiveTilesList;
    public GameObject[] factoryTilesList;
    public GameObject[] garbageTileList;
    public GameObject[] controlRoomTileList;
    
    public GameObject blockedTilePrefab;
    public GameObject blockedTilesParent;
    public GameObject activeTilesParent;
    [Header("Transition Tiles")]
    public GameObject hardTransitionTile;
    public GameObject hard2TransitionTile;
    public GameObject warehouseTransitionTile;
    public GameObject officeTransitionTile;
    public GameObject LabTransitionTile;
    public GameObject prehardTransitionTile;
    public GameObject executiveTransitionTile;
    public GameObject factoryTransitionTile;
    public GameObject factoryNOTransitionTile;
    public GameObject garbageTransitionTile;
    public GameObject controlRoomTransitionTile;
    public GameManager gm;
    public int tileCount;
    /// <summary>
    /// Each flag records that a level's transition tile has been placed. hard and controlRoom clear
    /// each other's flag, so both can show their transition again each time they alternate.
    /// </summary>
    bool hasMadeHardTransition;
    bool hasMadeWarehouseTransition;
    bool hasMadeNewOfficeTransition;
    bool hasMadeLabTransition;
    bool hasMadeprehardTransition;
    bool hasMadeExecutiveTransition;
    bool hasMadeFactoryTransition;
    bool hasMadeFactoryNOTransition;
    bool hasMadeGarbageTransition;
    bool hasMadeControlRoomTransition;
    
   void Start() {
        ResetTileCount();
    }

    // takes the direction (right or left), the transform of the parent object, and the width of the tile
    // the location of the new tile is created from those three things
    public void MakeNewHorizontalTile(int rightOrLeft, Transform thisTransform, float spriteWidth) {
        // Make the new location for the new game object
        Vector3 newLocation = new Vector3(thisTransform.position.x + (spriteWidth * rightOrLeft), thisTransform.position.y, thisTransform.position.z);
        // The width is scaled by rightOrLeft. For example, x 10, width 4 and -1 place the new tile
        // at x 6, with the same y, z and rotation as the source.
        Transform newTransformLocation = Instantiate(GetRandomTile().transform, newLocation, thisTransform.rotation, thisTransform.parent);
        // create the enemy spawner within this tile area (if any)
        if (newTransformLocation.GetComponent<TileInfo>().hasSpawnPoints) {
            // Child 0 of a tile with spawn points is taken as the enemy spawn point.
            Transform enemyPointSpawner = newTransformLocation.GetChild(0);
            gm.EnemySpawner(enemyPointSpawner, enemyPointSpawner.rotation);
        }
        //sets the transition to its respective level, once
        // also resets the transition to other tiles are able to spawn
        if (!hasMadeHardTransition && gm.levelProgress == "hard") {
            // A tile placed on the left is mirrored.
            if (rightOrLeft < 0) { // the transition should be flipped if it is on the left wall tile
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeHardTransition = true;
            // Later visits to hard use the second hard transition tile.
            hardTransitionTile = hard2TransitionTile;
            // Lets controlRoom show its transition again the next time it follows hard.
            hasMadeControlRoomTransition = false;
        }
        if (!hasMadeprehardTransition && gm.levelProgress == "prehard") {
            if (rightOrLeft < 0) {
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeprehardTransition = true;
        }
        if (!hasMadeLabTransition && gm.levelProgress == "lab") {
            if (rightOrLeft < 0) {
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeLabTransition = true;
        }
        if (!hasMadeWarehouseTransition && gm.levelProgress == "warehouse") {
            if (rightOrLeft < 0) {
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeWarehouseTransition = true;
        }
        if (!hasMadeNewOfficeTransition && gm.levelProgress == "newOffice") {
            if (rightOrLeft < 0) {
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeNewOfficeTransition = true;
        }
        if (!hasMadeExecutiveTransition && gm.levelProgress == "executive") {
            if (rightOrLeft < 0) {
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeExecutiveTransition = true;
        }
        if (!hasMadeFactoryTransition && gm.levelProgress == "factory") {
            if (rightOrLeft < 0) {
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeFactoryTransition = true;
        }
        if (!hasMadeFactoryNOTransition && gm.levelProgress == "factoryOffice") {
            if (rightOrLeft < 0) {
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeFactoryNOTransition = true;
        }
        if (!hasMadeGarbageTransition && gm.levelProgress == "garbage") {
            if (rightOrLeft < 0) {
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeGarbageTransition = true;
        }
        if (!hasMadeControlRoomTransition && gm.levelProgress == "controlRoom") {
            if (rightOrLeft < 0) {
                newTransformLocation.GetComponent<SpriteRenderer>().flipX = true;
            }
            hasMadeControlRoomTransition = true;
            // Likewise lets hard show its transition again after controlRoom.
            hasMadeHardTransition = false;
        }     
        // this tiles gets a bool of where the next tile is to place it
        if (rightOrLeft > 0) {
            newTransformLocation.GetComponent<Tilling>().hasLeftTile = true;
        } else {
            newTransformLocation.GetComponent<Tilling>().hasRightTile = true;
        }
        // only clears old tiles if it's within 5 tiles of the player
        if (tileCount > 5) {
            ClearOldTiles(activeTilesParent.transform);
        }
        // tilesSpawned is a running total, while tileCount restarts after each clear.
        gm.tilesSpawned++;
        tileCount++;
    }

    // deletes all 5 child tiles of the inputed parent
    // starts a new tile count and spawns a blocked tile if it deletes the tile parent
    void ClearOldTiles(Transform tilesToBeDestroyed) {
        // Needs at least five children, or GetChild(4) throws. Destroy is deferred, so indices 0
        // to 4 stay valid through the loop and this transform is still usable.
        Transform lastTile = tilesToBeDestroyed.GetChild(4);
        // delete the first five children
        for (int i = 0; i < 5; i++) {
            Destroy(tilesToBeDestroyed.GetChild(i).gameObject);
        }
        // Only the parent named "Tiles" restarts the count and leaves a blocked tile. Clearing the
        // blocked-tile parent under any other name stops here, so the two methods do not call each
        // other again.
        if (tilesToBeDestroyed.name == "Tiles") { // only start a new tile count when inputted is tiles parents
            ResetTileCount();
            spawnBlockedTile(lastTile);
        }
    }

    // creates a blocked tile at the inputed transform
    public void spawnBlockedTile(Transform lastTile) {
        // create the new blocking tile at the last tile's transform
        GameObject blockedTile = Instantiate(blockedTilePrefab, lastTile.position, lastTile.rotation, blockedTilesParent.transform);
        // finds which tile the blocked tile should change color to
        string type = lastTile.gameObject.GetComponent<TileInfo>().type;
        // the type is set to a transitional type because it's the last tile and 
        // transition tiles don't have a prev type
        // this also assumes that the first clear won't be a transition tile
        if (type == "transitional") { 
            // A transition tile takes its colour from prevType.
            type = lastTile.gameObject.GetComponent<TileInfo>().prevType;
        }
        blockedTile.GetComponent<blockedColour>().SetFloorColor(FindTileColor(type, blockedTile));
        // only delete old tiles it it's within 5 tiles
        if (blockedTilesParent.transform.childCount > 5) {
            ClearOldTiles(blockedTilesParent.transform);
        }
    }

    // returns the level color from the inputed type
    Color FindTileColor(string type, GameObject blockedTile) {
        // Any type not listed falls back to the office colour. controlRoom reuses the prehard
        // colour, since blockedColour has no field for it.
        Color c;
        switch (type) {
            case "hard" : c = blockedTile.GetComponent<blockedColour>().hardFloorColour;
                break;
            case "warehouse" : c = blockedTile.GetComponent<blockedColour>().warehouseFloorColour;
                break;
            case "lab" : c = blockedTile.GetComponent<blockedColour>().labFloorColour;
                break;
            case "prehard" : c = blockedTile.GetComponent<blockedColour>().prehardFloorColour;
                break;
            case "executive" : c = blockedTile.GetComponent<blockedColour>().executiveFloorColour;
                break;
            case "factory" : c = blockedTile.GetComponent<blockedColour>().factoryFloorColour;
                break;
            case "garbage" : c = blockedTile.GetComponent<blockedColour>().garbageFloorColour;
                break;
            case "controlRoom" : c = blockedTile.GetComponent<blockedColour>().prehardFloorColour;
                break;
            default : c = blockedTile.GetComponent<blockedColour>().officeFloorColour;
                break;
        }
        return c;
    }

    void ResetTileCount() {
        tileCount = 1;
    }

    // a big switch statement that sees what lvel the player is on and
    // returns the transition tile if it hasn't reached that level before
    // or a new tile of that level if it has
    GameObject GetRandomTile() {
        // Returns a prefab, not an instance. factoryOffice draws from officeTilesTwo after its
        // transition. A level's list must not be empty, or indexing it throws.
        GameObject tile = tilesList[Random.Range(0, tilesList.Length)]; // default
        switch (gm.levelProgress) {
            case "hard" : // hard tiles
                if (!hasMadeHardTransition) {
                    tile = hardTransitionTile;
                } else {
                    tile = hardTilesList[Random.Range(0, hardTilesList.Length)];
                }
                break;
            case "warehouse" : // warehouse tiles
                if (!hasMadeWarehouseTransition) {
                    tile = warehouseTransitionTile;
                } else {
                    tile = warehouseTilesList[Random.Range(0, warehouseTilesList.Length)];
                }
                break;
            case "lab" : // lab tiles
                if (!hasMadeLabTransition) {
                    tile = LabTransitionTile;
                } else {
                    tile = LabTilesList[Random.Range(0, LabTilesList.Length)];
                }
                break;
            case "prehard" : // prehard tiles
                if (!hasMadeprehardTransition) {
                    tile = prehardTransitionTile;
                } else {
                    tile = prehardTilesList[Random.Range(0, prehardTilesList.Length)];
                }
                break;
            case "executive" : // executive level tiles
                if (!hasMadeExecutiveTransition) {
                    tile = executiveTransitionTile;
                } else {
                    tile = executiveTilesList[Random.Range(0, executiveTilesList.Length)];
                }
                break;
            case "newOffice" : // small potteral, pre executive
                if (!hasMadeNewOfficeTransition) {
                    tile = officeTransitionTile;
                } else {
                    tile = officeTilesTwo[Random.Range(0, officeTilesTwo.Length)];
                }
                break;
            case "factory" : // factory level tiles
                if (!hasMadeFactoryTransition) {
                    tile = factoryTransitionTile;
                } else {
                    tile = factoryTilesList[Random.Range(0, factoryTilesList.Length)];
                }
                break;
            case "factoryOffice" : // factory office level tiles
                if (!hasMadeFactoryNOTransition) {
                    tile = factoryNOTransitionTile;
                } else {
                    tile = officeTilesTwo[Random.Range(0, officeTilesTwo.Length)];
                }
                break;
            case "garbage" : // garbage tiles
                if (!hasMadeGarbageTransition) {
                    tile = garbageTransitionTile;
                } else {
                    tile = garbageTileList[Random.Range(0, garbageTileList.Length)];
                }
                break;
            case "controlRoom" : // control room tiles
                if (!hasMadeControlRoomTransition) {
                    tile = controlRoomTransitionTile;
                } else {
                    tile = controlRoomTileList[Random.Range(0, controlRoomTileList.Length)];
                }
                break;
            default :
                tile = tilesList[Random.Range(0, tilesList.Length)];
                break;
        }
        return tile;
    }
}
