/*
 * Declares an empty UIBase subclass with no fields or behavior of its own.
 */
using UnityEngine;

public class ClubMainBuffListItemUI : UIBase
{
}
