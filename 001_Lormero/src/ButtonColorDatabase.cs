/*
 * Resource-loaded table of button colour sets; GetButtonColor returns the first entry with a
 * matching key and throws when none matches.
 */
using System.Linq;
using UnityEngine;

public class ButtonColorDatabase : ResourcesDatabase<ButtonColorDatabase>
{
    [SerializeField]
    private ButtonColorDatabaseEntry[] buttonColors = null;

    public ButtonColorDatabaseEntry GetButtonColor(ButtonColors color) => buttonColors.First(x => x.Key == color);
}
