public delegate void WarningAnimationEventHandler();
