/*
 * Defines a one-method contract that takes a User to save.
 */
namespace TermProject_Ead.Models
{
    public interface Iuser
    {
        void save(User u);
    }
}
