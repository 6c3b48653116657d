// Stand-in for the commercial IrisSkin skin engine (Sunisoft.IrisSkin.SkinEngine), which can't be had here.
// It draws nothing: it only keeps the skin file and the on/off state that valvovo's Skin class sets.
namespace Sunisoft.IrisSkin
{
    public class SkinEngine
    {
        public SkinEngine()
        {
        }

        public string SkinFile { get; set; }

        public bool Active { get; set; }
    }
}
