public partial class Level
{
	void BuildPlayer() { }
}
