/*
 * Delegate for a coroutine body that takes its arguments from a ParamTable.
 */
using System.Collections;

public delegate IEnumerator MonoCoroutine(ParamTable table);
