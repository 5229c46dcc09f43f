using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class BreakingIce : MonoBehaviour
{
    public LayerMask WaterLayer;
    public Tilemap thin_ice;
    public Transform Player_pos;
    public GridLayout grid;
    public List<Vector3Int> f_tile;
    private List<Vector3> tileWorldLocations;
    public Transform Breaker_pos;
    public Text currentlvl;
    public AnimatedTile water;
    public GameManager gm;

    private void Start()
    {
        // f_tile[0] is the player's starting cell; Update compares against it so no ice breaks
        // before the player first leaves it.
        f_tile.Add(First_pos(Player_pos));
        
        tileWorldLocations = new List<Vector3>();

        foreach (var pos in thin_ice.cellBounds.allPositionsWithin)
        {
            var place = thin_ice.WorldToCell(pos);
            if (thin_ice.HasTile(pos))
            {
                tileWorldLocations.Add(place);

            }
        }
    }
            
    private Vector3Int First_pos(Transform pos)
    {
        return grid.WorldToCell(pos.position);
        
    }

   
    void Update()
    {
        var breaker = grid.WorldToCell(Breaker_pos.position);
        var player = grid.WorldToCell(Player_pos.position);
        
        if (currentlvl.text == "Level 1")
        {
            //il player e il breaker si trovano uno sotto l'altro poichè e presente un pavimento che i 2 non possono alterare, per iterare
            //sulle istanze di ghiaccio che gli stanno sotto li incremento di uno per fargli percorrere i punti di ghiaccio
            breaker.y += 1;
            player.y += 1;
        }

        // GetTile returns null on an empty cell, so this check must come before reading the name.
        if (thin_ice.GetTile(player))
        {
            // The timeScale check stops PlayerDied from firing again every frame after game over
            // pauses time.
            if (thin_ice.GetTile(player).name=="water" && Time.timeScale > 0)
            {
                gm.PlayerDied();
            }
        }
        //decremento nuovamente di uno per riportare al corretto posizionamento il player
        if (currentlvl.text == "Level 1")
        {
            player.y -= 1;
        }

        // Once the player has left its start cell, the breaker's cell is set to water every frame.
        // On Level 1 the breaker keeps its +1 y offset.
        if (f_tile[0] != player)
        {
            
            thin_ice.SetTile(breaker, water);
            // The death check above matches tiles by this name.
            thin_ice.GetTile(breaker).name = "water";
        }
    }
}
