// Stand-in for the terminal's smart-tag menu library: a smart-tag menu, the screen it opens on and its functions per market sector.
namespace Talrotro.OfficeTools
{
    public class SmartTagMenu
    {
        public int Screen;
        public string[] GovtMenuItem;
        public string[] CorpMenuItem;
        public string[] MtgeMenuItem;
        public string[] MMktMenuItem;
        public string[] MuniMenuItem;
        public string[] PfdMenuItem;
        public string[] EquityMenuItem;
        public string[] ComdtyMenuItem;
        public string[] IndexMenuItem;
        public string[] CurncyMenuItem;
    }
}
