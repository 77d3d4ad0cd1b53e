/*
 * Checks Module's arithmetic helpers against hand-worked values; only random carries state between
 * calls, in the seed that set_rand sets.
 */
using Xunit;

public unsafe class MathTests
{
    [Fact]
    public void random_repeats_for_a_seed_and_starts_at_0_for_seed_0()
    {
        Module.set_rand(0);
        Assert.Equal(0u, Module.random());
        // Reseeding with 42 must replay the same three values, each below 32768 and not all equal.
        Module.set_rand(42);
        uint a = Module.random();
        uint b = Module.random();
        uint c = Module.random();
        Assert.True(a < 32768 && b < 32768 && c < 32768);
        Assert.False(a == b && b == c);
        Module.set_rand(42);
        Assert.Equal(a, Module.random());
        Assert.Equal(b, Module.random());
        Assert.Equal(c, Module.random());
    }

    [Fact]
    public void gethosei_drains_what_the_gauge_covers()
    {
        // gethosei returns the share of the need that the gauge covers and drains that much: 30 of
        // 60 gives 0.5 and leaves 0, 100 gives 1 and leaves 40, and a negative gauge with need 0
        // gives 0.01.
        float gauge = 30f;
        Assert.Equal(0.5f, Module.gethosei(&gauge, 60f));
        Assert.Equal(0f, gauge);
        gauge = 100f;
        Assert.Equal(1f, Module.gethosei(&gauge, 60f));
        Assert.Equal(40f, gauge);
        gauge = -5f;
        Assert.Equal(0.01f, Module.gethosei(&gauge, 0f));
        Assert.Equal(0f, gauge);
    }

    [Fact]
    public void countpresskey_keeps_the_button_bits()
    {
        // 16 | 64 | 1 | 256 is 337; the result 80 keeps 16 and 64 and drops 1 and 256.
        Assert.Equal(80, Module.countpresskey(16 | 64 | 1 | 256));
    }

    [Fact]
    public void my_rotate_turns_counterclockwise_in_degrees()
    {
        float x = 1f;
        float y = 0f;
        Module.my_rotate(90, &x, &y);
        Assert.Equal(0f, x, 1e-5f);
        Assert.Equal(1f, y, 1e-5f);
        Assert.Equal(3f, Module.sqrt(9f), 1e-6f);
        Assert.Equal(2f, Module.abs(-2f));
    }

    [Fact]
    public void shift_body_moves_slot_0_rotated_into_slot_1()
    {
        _POLYCELTYPE* ppl = stackalloc _POLYCELTYPE[16];
        for (int i = 0; i < 16; i++)
        {
            ppl[i] = default;
        }
        ppl[0].x1 = 1f;
        ppl[0].z1 = 3f;
        ppl[0].y2 = 2f;
        Module.shift_body(ppl);
        // A 22-degree counterclockwise turn in x-y: (1, 0) goes to (cos, sin) and (0, 2) to (-2
        // sin, 2 cos), while z stays 3.
        float turn = 22f * 3.1415926f / 180f;
        Assert.Equal(System.MathF.Cos(turn), ppl[1].x1, 1e-5f);
        Assert.Equal(System.MathF.Sin(turn), ppl[1].y1, 1e-5f);
        Assert.Equal(3f, ppl[1].z1);
        Assert.Equal(-2f * System.MathF.Sin(turn), ppl[1].x2, 1e-5f);
        Assert.Equal(2f * System.MathF.Cos(turn), ppl[1].y2, 1e-5f);
    }
}
