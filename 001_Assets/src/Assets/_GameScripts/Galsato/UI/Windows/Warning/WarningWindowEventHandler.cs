public delegate void WarningWindowEventHandler();
