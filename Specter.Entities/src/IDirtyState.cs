/*
 * Lets callers read and set one dirty flag on any implementing entity.
 */
namespace Specter.Entities
{
  public interface IDirtyState
  {
    bool IsDirty
    {
      get;
      set;
    }
  }
}
