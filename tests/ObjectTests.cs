/*
 * Covers object slots, the afterimage ring, the table init and free helpers, and story and network
 * state. In an _OBJECT array, owner 0 marks a free slot, and create_obj fills the first one.
 * capture_pos writes position, imagecount and avec into the ring slot at the caller's index and
 * advances the index modulo 15, unless global_pause is set.
 */
using Xunit;

public unsafe class ObjectTests
{
    [Fact]
    public void create_obj_fills_the_first_free_slot_from_the_script()
    {
        _SCRIPT script = default;
        script.type = 3;
        script.imagenum = 4;
        script.drawpri = 6;
        _SCRIPT* scripts = &script;
        _OBJECT* objs = stackalloc _OBJECT[3];
        for (int i = 0; i < 3; i++)
        {
            Module.initobject(&objs[i], &scripts, 0, 0, 1);
        }
        Assert.Equal(0, objs[0].owner);
        // Slot 0 now counts as taken, so create_obj must use slot 1 and leave slot 2 free.
        objs[0].owner = 1;
        // Expected from the call: owner 2, number 9, position (10, 20), avec -1 and mygauge 100.
        // pat 4 and imagecount 6 come from the script's imagenum and drawpri, and hitobj starts at
        // -1.
        Module.create_obj(9, objs, &script, 10, 20, 3, 2, 1.5f, -1, 100);
        Assert.Equal(2, objs[1].owner);
        Assert.Equal(3, objs[1].type);
        Assert.Equal(4, objs[1].pat);
        Assert.Equal(10, objs[1].x);
        Assert.Equal(20, objs[1].y);
        Assert.True(objs[1].ablility == (ABLITY*)&script);
        Assert.Equal(-1, objs[1].hitobj);
        Assert.Equal(-1, objs[1].avec);
        Assert.Equal(100f, objs[1].mygauge);
        Assert.Equal(6, objs[1].imagecount);
        Assert.Equal(9, objs[1].number);
        Assert.Equal(0, objs[2].owner);
    }

    [Fact]
    public void search_tobi_skips_type_1_and_measures_horizontal_distance()
    {
        _OBJECT* objs = stackalloc _OBJECT[2];
        objs[0].owner = 2;
        objs[0].type = 1;
        objs[0].x = 5;
        objs[1].owner = 2;
        objs[1].type = 3;
        objs[1].x = 40;
        objs[1].y = 500;
        _OBJECT my = default;
        // Distance is horizontal only: y 500 is ignored, and the order of the two objects doesn't
        // matter.
        Assert.Equal(40, Module.getdistance(&objs[1], &my));
        Assert.Equal(40, Module.getdistance(&my, &objs[1]));
        int flag = 0;
        // objs[0] is type 1 and skipped; objs[1], at 40, is within 50, so flag takes its type 3.
        // With limit 40 the search fails, so the distance must be below the limit. A failed search
        // leaves flag as it was.
        Assert.True(Module.search_tobi(objs, &my, 2, 50f, 2, &flag));
        Assert.Equal(3, flag);
        flag = -7;
        Assert.False(Module.search_tobi(objs, &my, 2, 40f, 2, &flag));
        Assert.False(Module.search_tobi(objs, &my, 2, 50f, 1, &flag));
        Assert.Equal(-7, flag);
    }

    [Fact]
    public void capture_pos_keeps_a_ring_of_15_and_stops_while_paused()
    {
        _CAPTURETYPE* cap = stackalloc _CAPTURETYPE[15];
        Module.initcapture(cap, 15);
        _OBJECT obj = default;
        obj.x = 7;
        obj.y = 8;
        obj.imagecount = 2;
        obj.avec = -1;
        // Index 14 writes the last slot and wraps to 0.
        int index = 14;
        Module.global_pause = 0;
        Module.capture_pos(cap, &index, &obj);
        Assert.Equal(0, index);
        Assert.Equal(7, cap[14].x);
        Assert.Equal(8, cap[14].y);
        Assert.Equal(2, cap[14].stock);
        Assert.Equal(-1, cap[14].dir);
        Module.global_pause = 1;
        // While paused nothing is written and index stays 0, so slot 0 still shows initcapture's x
        // 0 and dir 1.
        Module.capture_pos(cap, &index, &obj);
        Module.global_pause = 0;
        Assert.Equal(0, index);
        Assert.Equal(0, cap[0].x);
        Assert.Equal(1, cap[0].dir);
    }

    [Fact]
    public void tables_start_empty_and_free_what_malloc_gave()
    {
        _VSCRIPTTYPE vsc = default;
        Module.init_vscript(&vsc, 1);
        Assert.Equal(255, vsc.use);
        vtp voice = default;
        voice.p = &voice;
        voice.se = 3;
        // init_voice nulls p, zeroes se and also resets Module.nowplayptr.
        Module.nowplayptr = 4;
        Assert.Equal(1, Module.init_voice(&voice, 1));
        Assert.True(voice.p == null);
        Assert.Equal(0, voice.se);
        Assert.Equal(0, Module.nowplayptr);
        _APATH apath = default;
        apath.pData = &apath;
        Module.initapath(&apath, 1);
        Assert.True(apath.pData == null);
        stype sp = default;
        sp.p = (IDirect3DTexture9*)&sp;
        Module.initsprite(&sp, 1);
        Assert.True(sp.p == null);

        _SCRIPT** scripts = stackalloc _SCRIPT*[2];
        scripts[0] = (_SCRIPT*)scripts;
        Module.initscript(scripts, 2);
        Assert.True(scripts[0] == null);
        scripts[1] = (_SCRIPT*)Module.malloc((uint)sizeof(_SCRIPT));
        // freescript frees the malloc'd entry and nulls it, so a second call on the null entries
        // passes.
        Module.freescript(scripts, 2);
        Assert.True(scripts[1] == null);
        Module.freescript(scripts, 2);
    }

    [Fact]
    public void story_and_network_state()
    {
        Module.storyindex = 5;
        Module.runstate = 0;
        Assert.True(Module.init_storymode(3));
        Assert.Equal(3, Module.storynum);
        Assert.Equal(0, Module.storyindex);
        Assert.Equal(1, Module.runstate);
        Module.global_netswitch = 1;
        Module.id_index = 2;
        Module.netmode = 1;
        Assert.Equal(1, Module.net_check());
        Assert.Equal(2, Module.get_connect_num());
        Assert.Equal(1, Module.get_server_clientmode());
        Assert.Equal(1, Module.opensession(0));
    }
}
