/*
 * Identifies a law file's format version; Unknown is 0, the default.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;
using MU = MathUtils;

namespace TelmeTra {
	public enum LawFileVersion {
		Unknown,
		V5,
		V5_2
	}
	//=================
}
