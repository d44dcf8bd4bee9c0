public partial class Level
{
	void BuildWorld() { }
}
