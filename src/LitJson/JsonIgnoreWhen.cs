/*
 * A flags enum: Serializing | Deserializing combine to 3, meaning both.
 */
using System;

namespace LitJson
{
	[Flags]
	public enum JsonIgnoreWhen
	{
		Serializing = 1,
		Deserializing = 2
	}
}
