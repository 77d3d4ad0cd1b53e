// The game's own structs, with the fields that Module reads or writes.

internal struct ABLITY
{
}

/// <summary>
/// create_obj copies type, imagenum and drawpri into the object's type, pat and imagecount.
/// </summary>
internal struct _SCRIPT
{
    public int type;
    public int imagenum;
    public int drawpri;
}

internal unsafe struct _OBJECT
{
    public int x;
    public int y;
    public int owner;
    public int type;
    public int pat;
    /// <summary>
    /// create_obj stores the script pointer here, cast to ABLITY*.
    /// </summary>
    public ABLITY* ablility;
    public int act;
    public int bossflag;
    public int hitobj;
    public int nextact;
    public int oldactnum;
    public int wait;
    public int normalmovecount;
    public int clippingflag;
    public int shotjamp;
    public float rate;
    /// <summary>
    /// Facing sign, which capture_pos copies into the capture's dir; draw_zanzou mirrors captures
    /// whose dir is not 1.
    /// </summary>
    public int avec;
    public float zoomx;
    public float zoomy;
    public float zoomrate;
    public float mygauge;
    public int flag;
    public int x2;
    public int y2;
    public int imagecount;
    public int animecount;
    public int number;
    public int counter;
    public int health;
    public int shotcount;
    public int spz;
    public float hptime;
    public float hpmax;
    public int time;
    public int max;
    public int hitstop;
    public int movegauge;
    public uint drawcolor;
    public int erealcount;
    public int erealcountpos;
}

internal unsafe struct _CONT
{
    public int number;
    public int flag;
    public int range_x;
    public int range_y;
    /// <summary>
    /// Gauge cost: a command fires only if the gauge covers this amount, and firing takes it from
    /// the gauge and clears mpflag.
    /// </summary>
    public float consume;
    public int chlevel;
    public int special_level;
    public int conti;
    /// <summary>
    /// Set to 1 while a sequence is partly entered, and back to 0 when it fires or the distance
    /// leaves the range.
    /// </summary>
    public int contiON;
    public fixed int getframe[16];
    public fixed int pushframe[16];
    public fixed int dirFlag[16];
    public fixed int forcekey[16];
}

/// <summary>
/// One afterimage sample: position, sprite index (the object's imagecount) and facing.
/// </summary>
internal struct _CAPTURETYPE
{
    public int x;
    public int y;
    public int stock;
    public int dir;
}

internal unsafe struct _APATH
{
    public void* pData;
}

internal unsafe struct stype
{
    public IDirect3DTexture9* p;
}

internal struct _VSCRIPTTYPE
{
    public int use;
    public int scenestatus;
}

/// <summary>
/// shift_body rotates both points of slot 0 by 22 degrees about z into slot 1.
/// </summary>
internal struct _POLYCELTYPE
{
    public float x1;
    public float y1;
    public float z1;
    public float x2;
    public float y2;
    public float z2;
    public float temp_x1;
    public float temp_y1;
    public float temp_z1;
    public float temp_x2;
    public float temp_y2;
    public float temp_z2;
}

internal unsafe struct vtp
{
    public int se;
    public void* p;
}
