namespace SetupTv.Sections
{
    /// <summary>
    /// The setup section that imports the Enigma2 settings of a folder into the TV server.
    /// </summary>
    public partial class E2S_Setup : SectionSettings
    {
        public E2S_Setup()
        {
            InitializeComponent();
        }
    }
}
