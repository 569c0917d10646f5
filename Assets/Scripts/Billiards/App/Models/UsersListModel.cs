/*
 * Declares an empty model class with no fields or behaviour.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public class UsersListModel
    {
    }
}
