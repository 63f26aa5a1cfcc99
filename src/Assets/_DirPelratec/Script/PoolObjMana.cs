/// <summary>
/// Keeps one static object pool per closed type PoolObjMana&lt;T&gt;, shared by every instance of
/// that type. GetObj scans the list for the first free entry, but only when poolNum says one
/// exists. It marks that entry busy and returns it without calling Init again or reparenting it. If
/// no entry is free, it instantiates a copy of c under parentTF, lists it, and runs Init once.
/// Derived objects hand themselves back through ReturnPool, which keeps poolNum equal to the count
/// of free entries. Entries are never removed. In the max overload, 5 listed with 2 free means 3
/// are busy, so max 3 returns null.
/// </summary>
public abstract class PoolObjMana<T> : UnityEngine.MonoBehaviour {
    private bool isPoolOK = true;
    protected PoolObjMana() {
    }
    public static int GetPoolCount() {
        return PoolObjMana<T>.poolList.Count;
    }
    public static PoolObjMana<T> GetObj(PoolObjMana<T> c, UnityEngine.Transform parentTF) {
        int i;
        if (PoolObjMana<T>.poolNum > 0) {
            for (i = 0; i < PoolObjMana<T>.poolList.Count; i++) {
                if (PoolObjMana<T>.poolList[i].isPoolOK) {
                    PoolObjMana<T>.poolList[i].isPoolOK = false;
                    PoolObjMana<T>.poolNum--;
                    return PoolObjMana<T>.poolList[i];
                }
            }
        }
        PoolObjMana<T> obj = UnityEngine.Object.Instantiate<PoolObjMana<T>>(c, parentTF);
        PoolObjMana<T>.poolList.Add(obj);
        obj.Init();
        obj.isPoolOK = false;
        return obj;
    }
    public static PoolObjMana<T> GetObj(PoolObjMana<T> c, UnityEngine.Transform parentTF, int max) {
        if (PoolObjMana<T>.poolList.Count - PoolObjMana<T>.poolNum >= max) {
            return null;
        }
        int i;
        if (PoolObjMana<T>.poolNum > 0) {
            for (i = 0; i < PoolObjMana<T>.poolList.Count; i++) {
                if (PoolObjMana<T>.poolList[i].isPoolOK) {
                    PoolObjMana<T>.poolList[i].isPoolOK = false;
                    PoolObjMana<T>.poolNum--;
                    return PoolObjMana<T>.poolList[i];
                }
            }
        }
        PoolObjMana<T> obj = UnityEngine.Object.Instantiate<PoolObjMana<T>>(c, parentTF);
        PoolObjMana<T>.poolList.Add(obj);
        obj.Init();
        obj.isPoolOK = false;
        return obj;
    }
    protected void ReturnPool() {
        isPoolOK = true;
        PoolObjMana<T>.poolNum++;
    }
    protected bool IsPoolOK() {
        return isPoolOK;
    }
    protected virtual void Init() {
    }
    private static System.Collections.Generic.List<PoolObjMana<T>> poolList = new System.Collections.Generic.List<PoolObjMana<T>>();
    private static int poolNum = 0;
}
