/*
 * Drives the command input with downforward, a two-step sequence that fires command 5.
 * checkcontrol takes one key per call through step, which fixes the other arguments and passes on
 * the distance ex, the gauge, mpflag and sw. Progress shows in contiON, and the tests zero
 * Module's cttime fields first. Parallel runs are switched off for the assembly because these
 * tests share Module's static fields. look_command is called directly to check one command against
 * distance, level and gauge.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class CommandTests
{
    // Down (2) then down-forward (6): command 5 at chlevel 1, in range 100 by 100.
    static _CONT downforward(float consume)
    {
        _CONT ctr = default;
        ctr.number = 5;
        ctr.range_x = 100;
        ctr.range_y = 100;
        ctr.consume = consume;
        ctr.chlevel = 1;
        ctr.special_level = -1;
        ctr.dirFlag[0] = 0xF;
        ctr.forcekey[0] = 2;
        ctr.pushframe[0] = 10;
        ctr.dirFlag[1] = 0xF;
        ctr.forcekey[1] = 6;
        ctr.pushframe[1] = 10;
        ctr.forcekey[2] = 0xFFFF;
        return ctr;
    }

    static int step(int key, _CONT* ctr, int ex, float* gauge, int* mpflag, int sw)
    {
        int dir = 0;
        return Module.checkcontrol(key, ctr, 1, 0, 1, 0, 0, ex, 0, gauge, mpflag, &dir, sw);
    }

    [Fact]
    public void checkcontrol_fires_on_the_last_key_and_buffers_it()
    {
        Module.cttime1 = 0;
        _CONT ctr = downforward(0f);
        float gauge = 0f;
        int mpflag = 1;
        Assert.Equal(-1, step(2, &ctr, 10, &gauge, &mpflag, 1));
        // The first key only advances the sequence; the last one completes it, returns its number
        // and clears contiON.
        Assert.Equal(5, step(6, &ctr, 10, &gauge, &mpflag, 1));
        Assert.Equal(0, ctr.contiON);
        // With sw 1 the fired command comes back on the next 8 empty frames, then -1.
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(5, step(0, &ctr, 10, &gauge, &mpflag, 1));
        }
        Assert.Equal(-1, step(0, &ctr, 10, &gauge, &mpflag, 1));
    }

    [Fact]
    public void checkcontrol_resets_out_of_range_and_needs_the_gauge()
    {
        Module.cttime1 = 0;
        Module.cttime2 = 0;
        _CONT ctr = downforward(0f);
        float gauge = 0f;
        int mpflag = 1;
        step(2, &ctr, 10, &gauge, &mpflag, 0);
        Assert.Equal(1, ctr.contiON);
        // ex 101 is past range_x 100, so progress is dropped and key 6 alone fires nothing.
        Assert.Equal(-1, step(0, &ctr, 101, &gauge, &mpflag, 0));
        Assert.Equal(0, ctr.contiON);
        Assert.Equal(-1, step(6, &ctr, 10, &gauge, &mpflag, 0));

        ctr = downforward(50f);
        gauge = 10f;
        step(2, &ctr, 10, &gauge, &mpflag, 0);
        // Gauge 10 can't pay consume 50, so nothing fires and gauge and mpflag stay unchanged;
        // gauge 60 fires and leaves 60 - 50 = 10 with mpflag cleared.
        Assert.Equal(-1, step(6, &ctr, 10, &gauge, &mpflag, 0));
        Assert.Equal(10f, gauge);
        Assert.Equal(1, mpflag);

        ctr = downforward(50f);
        gauge = 60f;
        step(2, &ctr, 10, &gauge, &mpflag, 0);
        Assert.Equal(5, step(6, &ctr, 10, &gauge, &mpflag, 0));
        Assert.Equal(10f, gauge);
        Assert.Equal(0, mpflag);
    }

    [Fact]
    public void look_command_allows_refuses_out_of_range_and_takes_the_gauge()
    {
        _CONT ctr = default;
        ctr.number = 7;
        ctr.range_x = 50;
        ctr.range_y = 50;
        ctr.chlevel = 2;
        ctr.special_level = -1;
        float gauge = 30f;
        int mpflag = 0;
        Assert.Equal(0, Module.look_command(&ctr, 7, 1, 0, 1, 0, 0, 10, 10, &gauge, &mpflag));
        // 0 allows the command. 2 refuses it at ex 50, which is the range itself. 1 refuses
        // another number, or level 3 against chlevel 2.
        Assert.Equal(2, Module.look_command(&ctr, 7, 1, 0, 1, 0, 0, 50, 10, &gauge, &mpflag));
        Assert.Equal(1, Module.look_command(&ctr, 8, 1, 0, 1, 0, 0, 10, 10, &gauge, &mpflag));
        Assert.Equal(1, Module.look_command(&ctr, 7, 1, 0, 3, 0, 0, 10, 10, &gauge, &mpflag));

        ctr.consume = 20f;
        Assert.Equal(1, Module.look_command(&ctr, 7, 1, 0, 1, 0, 0, 10, 10, &gauge, &mpflag));
        Assert.Equal(30f, gauge);
        mpflag = 1;
        Assert.Equal(0, Module.look_command(&ctr, 7, 1, 0, 1, 0, 0, 10, 10, &gauge, &mpflag));
        Assert.Equal(10f, gauge);
        Assert.Equal(0, mpflag);
    }
}
