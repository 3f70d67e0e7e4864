/*
 * Enumerates the ways a query selects its targets, such as by tag, name, type or guid, plus logs.
 */
using UnityEngine;
using RSG;

namespace JaldeLia.TestingAutomation.Queries
{
	public enum QueryType
	{
		ByTag,
		ByShorName,
		ByFullName,
		ByType,
		Extended,
		TargetedByType,
		TargetedByName,
		Logs,
		ByGuid
	}
}
