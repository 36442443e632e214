// the four children of the UI root that windows are put in, from the bottom of the screen to the top
public enum WindowLayer { Root = 0, Interface, PopUp, Top }
