/*
 * Streams endless ground from a small set of tiles by showing the tile the player stands on plus
 * the three neighbours on the player's side of it. A 3x3 pattern of indices into the active tile
 * group says which tile sits in each neighbouring cell. Update first hands over to a neighbour
 * once the player is more than half a tile away and rolls the pattern, then hides everything,
 * re-places the four visible tiles and pins the current one to height 0. ChangeMap swaps the tile
 * group, pattern and music, and ChangeSky sets the skybox, far clip and fog for each style.
 */
using UnityEngine;

public class MapManage : MonoBehaviour
{
    public GameObject map_prefab;

    public Map MapStart;
    /// <summary>
    /// Map0 and Map2 use normal_map, so they need at least four tiles (indices 0 to 3); Map1 uses
    /// full_map and needs at least nine.
    /// </summary>
    public Map[] Map0;
    public Map[] Map1;
    public Map[] Map2;

    [HideInInspector]
    public	Map MapCurrent;
    [HideInInspector]
    public  Map MapNext;
    [HideInInspector]
    public Map[] current_group;
    /// <summary>
    /// Tile width in world units; the player hands over to a neighbour once more than half of it
    /// (148.5 by default) from the current tile's centre on x or z.
    /// </summary>
    public float map_size = 297.0f;
    [HideInInspector]
    public _9Pattern<int> normal_map = new _9Pattern<int>(); 
    [HideInInspector]
    public _9Pattern<int> full_map = new _9Pattern<int>();
    [HideInInspector]
    public _9Pattern<int> current_map;

    [HideInInspector]
    public int nowStyle;
    [HideInInspector]
    public int StyleCount = 3;


    public Material sky_01;
    public Material sky_2;
    public Material sky_night;
	public float cameraClipfar_01 = 300f;
	public float cameraClipfar_2 = 1000f;
    private GameObject Player;
    private Collider[] map_colliders;

    public PlayBGSound BGSound;
    [Tooltip("草地")]
    public AudioClip Sound0;
    [Tooltip("宇宙")]
    public AudioClip Sound1;
    [Tooltip("雪地")]
    public AudioClip Sound2;
    public static MapManage mapmange = null;
    void Awake()
    {
        // Centre 0, x-neighbours 1, z-neighbours 3 and diagonals 2, so any quadrant shows four
        // different tiles.
        normal_map[0, 0] = 2; normal_map[0, 1] = 1; normal_map[0, 2] = 2;
        normal_map[1, 0] = 3; normal_map[1, 1] = 0; normal_map[1, 2] = 3;
        normal_map[2, 0] = 2; normal_map[2, 1] = 1; normal_map[2, 2] = 2;
		
        // Nine distinct indices, one tile per cell.
        full_map[0, 0] = 1; full_map[0, 1] = 2; full_map[0, 2] = 3;
        full_map[1, 0] = 4; full_map[1, 1] = 0; full_map[1, 2] = 5;
        full_map[2, 0] = 6; full_map[2, 1] = 7; full_map[2, 2] = 8;
		current_map = normal_map;
        mapmange = this;
        Player = GameObject.FindGameObjectWithTag("Player");
    }
    // Use this for initialization
    void Start()
    {
        ChangeSky(0);
        MapCurrent = MapStart; MapCurrent.Show(); MapCurrent.position = Vector3.zero;
        current_group = Map0;

    }
    // Update is called once per frame
    void Update()
    {
        // Handing over comes first, so this frame's placement is measured from the new current
        // tile.
        ShiftMap();
        MapDisplayHide();
        CheckColliders();
        //If Player Jump ,Map is stop to fall....
        Vector3 v = MapCurrent.position;
        v.y = 0;
        MapCurrent.position=v;
    }

    /// <summary>
    /// HideAll clears the whole set, MapStart included, so only the current tile and the three
    /// chosen neighbours stay visible each frame.
    /// </summary>
    void MapDisplayHide()
    {
        HideAll();
        MapCurrent.Show();
        Vector2 vP = new Vector2(Player.transform.position.x, Player.transform.position.z);
        Vector2 vM = new Vector2(MapCurrent.position.x, MapCurrent.position.z);
        int i0 = 0, i1 = 0, i2 = 0;
        // The player's z is held in vP.y; a tie on x counts as the right side and a tie on z as
        // the -z side, since both fall to the else branches.
        if (vP.x < vM.x)//Player is in left
        {
            if (vP.y > vM.y)//--->
            {
                    i0 = current_map[0,0];
                    i1 = current_map[0,1];
                    i2 = current_map[1,0];
                 
                    current_group[i0].Show();
                    current_group[i1].Show();
                    current_group[i2].Show();
                    // Example, player to the left and toward +z with normal_map: tiles 2, 1 and 3
                    // go to the -x+z corner, the -x side and the +z side.
                    current_group[i0].position = MapCurrent.position + new Vector3(-map_size, 0, map_size);
                    current_group[i1].position = MapCurrent.position + new Vector3(-map_size, 0, 0);
                    current_group[i2].position = MapCurrent.position + new Vector3(0, 0, map_size);
                }
            else//<---
                {
                    i0 = current_map[0,1];
                    i1 = current_map[0,2];
                    i2 = current_map[1,2];
                
                    current_group[i0].Show();
                    current_group[i1].Show();
                    current_group[i2].Show();
                    current_group[i0].position = MapCurrent.position + new Vector3(-map_size, 0, 0);
                    current_group[i1].position = MapCurrent.position + new Vector3(-map_size, 0, -map_size);
                    current_group[i2].position = MapCurrent.position + new Vector3(0, 0, -map_size);
            }
        }
        else //Player is in right.
        {
            if (vP.y > vM.y)//-->
            {
                    i0 = current_map[1,0];
                    i1 = current_map[2,0];
                    i2 = current_map[2,1];
               
                    current_group[i0].Show();
                    current_group[i1].Show();
                    current_group[i2].Show();
                    current_group[i0].position = MapCurrent.position + new Vector3(0, 0, map_size);
                    current_group[i1].position = MapCurrent.position + new Vector3(map_size, 0, map_size);
                    current_group[i2].position = MapCurrent.position + new Vector3(map_size, 0, 0);
             
            }
            else //<--
            {
                    i0=current_map[2,1];
                    i1=current_map[2,2];
                    i2=current_map[1,2];
              
                    current_group[i0].Show();
                    current_group[i1].Show();
                    current_group[i2].Show();
                    current_group[i0].position = MapCurrent.position + new Vector3(map_size, 0, 0);
                    current_group[i1].position = MapCurrent.position + new Vector3(map_size, 0, -map_size);
                    current_group[i2].position = MapCurrent.position + new Vector3(0, 0, -map_size);
                }
            }
   
    }
	
	void ShiftMap()
	{
		 Vector2 vP = new Vector2(Player.transform.position.x, Player.transform.position.z);
        Vector2 vM = new Vector2(MapCurrent.position.x, MapCurrent.position.z);
		// Example: with the current centre at x 0 and the player at x 150, 150 exceeds 148.5, so
		// the +x neighbour in cell [2,1] becomes current.
		if(Mathf.Abs(vP.x - vM.x)>map_size/2)
		{
			MapCurrent=vP.x>vM.x?current_group[current_map[2,1]]:current_group[current_map[0,1]];
			// With normal_map the outer columns are equal, so the roll puts the former neighbour's
			// index at the centre and the former centre's index in both side cells, whichever way
			// the player crossed.
			current_map.ShiftColumn();
		}
		if(Mathf.Abs(vP.y - vM.y)>map_size/2)
		{
			// The same hand-over on z: row 0 is the +z neighbour and row 2 the -z one.
			MapCurrent=vP.y>vM.y?current_group[current_map[1,0]]:current_group[current_map[1,2]];
			current_map.ShiftRow();
		}
	}
	
    void HideAll() 
    {
        MapStart.Hide();
        foreach(Map m in Map0)
        {
           m.Hide();
        }
        foreach (Map m2 in Map1)
        {
            m2.Hide();
        }
        foreach (Map m3 in Map2)
        {
            m3.Hide();
        }
    }
    /// <summary>
    /// Any style other than 0, 1 or 2 keeps the current group and music, but the tile at the
    /// pattern's centre is still moved to the current position.
    /// </summary>
    public void ChangeMap(int map_style)
    {
        Debug.Log("Change To :" + map_style);
        switch (map_style)
        {
            // Map0 and Map2 share the normal_map instance, so a roll made while using either
            // carries over to the other.
            case 0: current_group = Map0; current_map = normal_map;
                // Each listed style restarts the background music with its own clip.
                BGSound.BGSound.Stop(); BGSound.BGSound.clip = Sound0; BGSound.BGSound.Play();
                break;
            case 1: current_group = Map1; current_map = full_map;
                BGSound.BGSound.Stop(); BGSound.BGSound.clip = Sound1; BGSound.BGSound.Play();
                break;
            case 2: current_group = Map2; current_map = normal_map;
                BGSound.BGSound.Stop(); BGSound.BGSound.clip = Sound2; BGSound.BGSound.Play();
                break;
        }
        Debug.LogWarning("MapCurrent: "+MapCurrent+",MapCurrentPos:"+MapCurrent.position);
        // The new group's tile at the pattern's centre (no neighbour cell names it, however far the
        // pattern has been rolled) takes over the current tile's position, so the ground keeps
        // going with no jump.
        current_group[current_map[1,1]].Show(); current_group[current_map[1,1]].position = MapCurrent.position;
        MapCurrent = current_group[current_map[1,1]];
        Debug.LogWarning("MapCurrent After: " + MapCurrent + ",MapCurrentPos:" + MapCurrent.position);
        // nowStyle records the requested value even when it matched no case.
        nowStyle = map_style;
    }

    public void ChangeSky(int _newStype)
    {
        Debug.LogWarning("Chang Sky:" + _newStype);
        // The main camera needs a GlobalFog component for styles 0 to 2, since each of them sets
        // fog.enabled.
        GlobalFog fog = Camera.main.transform.GetComponent<GlobalFog>();
        switch (_newStype)
        {
            case 0:
            case 2:
                {
                    // Styles 0 and 2 share this branch: the lightmap is re-rolled first, and
                    // whether it is then night picks the night or day skybox; both keep the
                    // shorter far clip and the fog on.
                    LightMapManager.lightmapManager.RandomChange(); //Always random change when change sky or  of map level.
                    if (!LightMapManager.lightmapManager.IsNight())
                    {
                        RenderSettings.skybox = sky_01;
                        Camera.main.farClipPlane = cameraClipfar_01;
                        fog.enabled = true;
                    }
                    else
                    {
                        RenderSettings.skybox = sky_night;
                        Camera.main.farClipPlane = cameraClipfar_01;
                        fog.enabled = true;
                    }
                    break;
                }
            // Style 1 uses its own skybox, the longer far clip (1000 by default) and no fog; any
            // other value changes nothing.
            case 1:
                {
                    RenderSettings.skybox = sky_2;
                    Camera.main.farClipPlane = cameraClipfar_2;
                    fog.enabled = false;
                    break;
                }
        }

    }
	
    public void CheckColliders()
    {
    }

    public Map Get(Map from, MapDirection outdir)
    {
        return null;
    }
}


/// <summary>
/// Fixed 3x3 grid with row and column copy helpers; the shift methods roll it when the current tile
/// changes.
/// </summary>
public class _9Pattern<T>
{
    protected T[,] data;
    const int width = 3, height = 3;

    public _9Pattern()
    {
        this.data = new T[3, 3];
    }
    public T this[int w, int h]{
        set{ data[w, h] = value; }
        get { return data[w, h]; }
    }

    /// <summary>
    /// Returns a copy of column w, read down rows 0 to 2.
    /// </summary>
    public T[] GetColumn(int w)
    {
        T[] r = new T[3];
        for(int i=0;i<width;++i)
        {
            r[i] = data[w, i];
        }
        return r;
    }
    /// <summary>
    /// Returns a copy of row h, read across columns 0 to 2.
    /// </summary>
    public T[] GetRow(int h)
    {
        T[] r = new T[3];
        for (int i = 0; i < width;++i)
        {
            r[i] = data[i, h];
        }
        return r;
    }
    public void SetColumn(int w, T[] src)
    {
        for (int i = 0; i < width; ++i)
        {
            data[w, i] = src[i];
        }
    }
    public void SetRow(int h, T[] src)
    {
        for (int i = 0; i < width; ++i)
        {
            data[i, h] = src[i];
        }
    }
    /// <summary>
    /// shift 1,2 to 2,1.....
    /// </summary>
    public void ShiftColumn()
    {
        // Example on normal_map: columns [2,1,2], [3,0,3], [2,1,2] become [3,0,3], [2,1,2],
        // [3,0,3]; column 2 is overwritten with the old middle column, so its previous contents
        // are dropped.
        T [] a=GetColumn(0);
        T [] b=GetColumn(1);
        SetColumn(0,b);
        SetColumn(1,a);
        SetColumn(2,b);
    }
    /// <summary>
    /// shift 1,2 to 2,1.....
    /// </summary>
    public void ShiftRow()
    {
        // The same roll on rows: row 0 takes old row 1, row 1 takes old row 0, and row 2 also
        // takes old row 1.
        T[] a = GetRow(0);
        T[] b = GetRow(1);
        SetRow(0, b);
        SetRow(1, a);
        SetRow(2, b);
    }
    public void Print()
    {
        Debug.Log("{====================================================");
        for(int i=0;i< width; ++i)
        {
            string str = string.Empty;
            for(int j=0;j<height;++j)
            {
                 // Each logged line is one row h, listing columns 0 to 2.
                 str += data[j, i] + ",";
            }
            Debug.Log(str);
        }
        Debug.Log("====================================================}");
    }
}
