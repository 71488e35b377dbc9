/*
 * Declares shared callback delegate types: no argument, bool, float, object, GameObject, RgResult
 * with or without extra params, an asset reference, a params array, and one returning an
 * IEnumerator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace mivitia.VeldeTor {
public class MDele {
	
	public delegate void MCallbackBoolean(bool _bool);
	public delegate void MCallback();
	public delegate void MCallbackObj(object _obj);
	public delegate void MCallbackResult(RgResult _result);
	
	public delegate void MCallbackRef(RgAsset.Ref _ref);
    public delegate void MCallbackResultParams(RgResult _result, params object[] _params);
	
	public delegate void MCallbackParams(params object[] _params);
	
	public delegate void MCallbackGo(GameObject _go);
	public delegate void MCallbackFloat(float _float);
	public delegate IEnumerator MCallbackReturnIEnumerator();
}
}
