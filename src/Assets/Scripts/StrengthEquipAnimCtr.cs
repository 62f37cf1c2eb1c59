/*
 * Each time the object is enabled, both effects are hidden. One frame later the Success or Fail
 * child is shown according to StrengthResult, and half a second after that the whole object
 * disables itself.
 */
using UnityEngine;
using System.Collections;

// 强化光效：子物体 "Success" 为成功光效，"Fail" 为失败光效
public class StrengthEquipAnimCtr : MonoBehaviour {
    [HideInInspector]
    public int StrengthResult;  // 1 成功 0 失败

    void OnEnable()
    {
        transform.FindChild("Success").gameObject.SetActive(false);
        transform.FindChild("Fail").gameObject.SetActive(false);
        StartCoroutine(PlayLight());
    }

    IEnumerator PlayLight()
    {
        yield return null;  // StrengthResult 在激活之后才被设置
        transform.FindChild("Success").gameObject.SetActive(StrengthResult == 1);
        transform.FindChild("Fail").gameObject.SetActive(StrengthResult != 1);
        yield return new WaitForSeconds(0.5f);  // 在 0.6 秒显示强化结果之前收起
        gameObject.SetActive(false);
    }
}
