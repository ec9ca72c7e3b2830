/// <summary>
/// Anything the player can click. InteractionManager calls Interact on every one found on the hit
/// collider.
/// </summary>
public interface IInteractable
{
    public void Interact();
}
