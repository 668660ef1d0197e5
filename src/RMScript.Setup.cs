public partial class RMScript : RandomMap
{
	/// <summary>
	/// Once, before the scenario is read. The civ tables that the helpers need are filled by the
	/// static constructor, so there is nothing more to set up.
	/// </summary>
	private void UtilsGT_PreInit()
	{
		_gtPreInitComplete = true;
	}

	/// <summary>Once, when the players are known: no helper needs more than PreInit.</summary>
	private void UtilsGT_Init()
	{
		if (_gtInitComplete)
		{
			return;
		}
		_gtInitComplete = true;
		if (!_gtPreInitComplete)
		{
			UtilsGT_PreInit();
		}
	}

	/// <summary>Keeps the map's region.</summary>
	private void GetTerrain(string regionName)
	{
		region = regionName;
	}
}
