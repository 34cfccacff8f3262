/*
 * Declares ClubBuffUI as a UIBase subclass with no members of its own.
 */
using UnityEngine;

namespace Unit
{
	public class ClubBuffUI : UIBase
	{
	}
}
