/*
 * Checks the frame timer and the IME helpers through Module's static state: after Inittimer and a
 * 50 ms sleep, at least 33 ms show as passed and Getframetime gives 1.
 */
using Xunit;

public unsafe class SystemTests
{
    [Fact]
    public void Getframetime_gives_a_frame_once_33_ms_have_passed()
    {
        Module.Inittimer();
        System.Threading.Thread.Sleep(50);
        Assert.True(Module.Getcurrenttime() >= 33);
        Assert.Equal(1, Module.Getframetime());
    }

    [Fact]
    public void IME_keeps_the_status_it_was_given()
    {
        Assert.Equal(1, Module.IME_setstatus(9, 4));
        uint conversion = 0;
        uint sentence = 0;
        Assert.NotEqual(0, Module.IME_getstatus(&conversion, &sentence));
        Assert.Equal(9u, conversion);
        Assert.Equal(4u, sentence);
        sbyte* text = stackalloc sbyte[16];
        Assert.Equal(0, Module.IME_get_string(text, 16));
        // IME_close returns 1 whether imm_initflag is 0 or 1; the flag is put back to 0 for the
        // other tests.
        Module.imm_initflag = 0;
        Assert.Equal(1, Module.IME_close());
        Module.imm_initflag = 1;
        Assert.Equal(1, Module.IME_close());
        Module.imm_initflag = 0;
    }
}
