/*
 * Serializable holder for a two-dimensional string grid; the empty constructor leaves the grid
 * null.
 */
using System;

[Serializable]
public class LevelDataMove {

	public string[,] data;
	public LevelDataMove ()
    {
	}
}
