/*
 * Wraps an action; each ToActionFinished call returns a fresh one-shot ActionFinished, so the
 * action can run again.
 */
using System;

public class CustomActionCommand : IActionCommand
{
    private readonly Action action;

    public CustomActionCommand(Action action)
    {
        this.action = action;
    }

    public ActionFinished ToActionFinished()
    {
        return new ActionFinished(action);
    }
}
