/*
 * Carries a location's options as string keys mapped to string values.
 */
using System.Collections.Generic;

public class MissionLocationData
{
	public Dictionary<string, string> options = new Dictionary<string, string>();
}
