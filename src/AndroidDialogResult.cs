/*
 * Enumerates six dialog outcomes: yes, no, rated, remind, declined and closed.
 */
using UnityEngine;

public enum AndroidDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
