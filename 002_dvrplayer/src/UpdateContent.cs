/*
 * Stores an update step together with the async state and reports it at once through callback,
 * which must already be set.
 */
using System;

public class UpdateContent : SimpleAsyncOpConent
{
    public UpdateStep updateStep;

    public AsyncOpCallback callback;

    public UpdateContent()
    {
    }

    public void StepNext(UpdateStep ustep, AsyncOpStep step, float progress, string error)
    {
        updateStep = ustep;
        Step = step;
        Progress = progress;
        Error = error;

        callback(this);
    }
}
