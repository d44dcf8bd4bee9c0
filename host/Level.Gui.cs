public partial class Level
{
	void BuildGui() { }
}
