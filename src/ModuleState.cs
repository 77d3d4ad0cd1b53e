// Module's static state: the IME handles, the frame timer, the random seed, the buffered
// commands of both players, the scroll, pause, story and network state.
internal static unsafe partial class Module
{
    public static int imm_initflag;
    public static HWND__* imm_hwnd;
    public static HIMC__* himc;
    public static int ime_ring_top;

    public static uint global_current_time;
    public static uint now_rand_seed;

    public static int cttime1;
    public static int cttype1;
    public static int ctlevel1;
    public static int cttime2;
    public static int cttype2;
    public static int ctlevel2;

    public static int scrollx;
    public static int global_pause;

    public static int storyindex;
    public static int storynum;
    public static int storyrunmode;
    public static int runstate;
    public static int storystatus;

    public static int global_netswitch;
    public static int id_index;
    public static int netmode;

    public static int nowplayptr;
}
