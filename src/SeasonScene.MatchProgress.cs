public partial class SeasonScene
{

}
