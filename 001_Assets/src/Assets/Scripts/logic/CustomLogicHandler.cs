/// <summary>
/// Base handler: GameLogic sets the owner, then drives the overridable start, update and destroy
/// hooks.
/// </summary>
public class CustomLogicHandler {
    protected GameLogic _owner;

    public void init(GameLogic owner) {
        _owner = owner;
    }

    public virtual void start() {
    }

    public virtual void destroy() {
    }

    public virtual void update() {
    }
}
