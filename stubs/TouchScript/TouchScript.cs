// Stand-in for the TouchScript library: the scripts only import this namespace and use none of its members.
// An empty namespace exists only within one compilation, so this file is compiled into Assembly-CSharp.
namespace TouchScript.Gestures { }
