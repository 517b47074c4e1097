/*
 * While a collider tagged "Player" stays inside this trigger, a parking Image fill eases upward,
 * and leaving the trigger resets it to zero. Once the value passes 1.0, the dump-truck objects are
 * swapped for the cart objects, the cart objects are passed to the GameManager, the sacks are
 * hidden, the level-clear object is enabled, and this object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class SwitchPlayer : MonoBehaviour
{
    public GameObject parking;
    public GameObject gameManager;
    public GameObject cartThings1;
    public GameObject cartThings2;
    public GameObject cartThings3;
    public GameObject dumpTruckThings1;
    public GameObject dumpTruckThings2;
    public GameObject dumpTruckThings3;
    bool startLoading;
    float loadingNumbers;
    bool oneTime;
    public GameObject sacks;
    public GameObject levelClearCondition;
    // Start is called before the first frame update
    void Start()
    {
        startLoading = false;
        oneTime = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (startLoading == true)
        {
            // The target is 1.4, so the eased value actually crosses 1.0 after a finite time. A
            // target of exactly 1 would only approach the threshold and never pass it.
            loadingNumbers = Mathf.Lerp(loadingNumbers, 1.4f, Time.smoothDeltaTime * 0.4f);
            parking.GetComponent<Image>().fillAmount = loadingNumbers;
            // oneTime lets the swap run once, even on frames after crossing and before the destroy
            // takes effect.
            if (loadingNumbers > 1.0f && oneTime)
            {
                ActiveCartThings();
                oneTime = false;
            }
        }
        else
        {
            // Progress is not kept, so the player must wait the full fill again after leaving.
            loadingNumbers = 0;
            parking.GetComponent<Image>().fillAmount = loadingNumbers;
        }

    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            startLoading = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            startLoading = false;
        }
    }

    void ActiveCartThings()
    {
        gameManager.GetComponent<GameManager>().Camera2Select(cartThings3);
        gameManager.GetComponent<GameManager>().Camera2(cartThings2);
        dumpTruckThings1.SetActive(false);
        dumpTruckThings2.SetActive(false);
        dumpTruckThings3.SetActive(false);
        cartThings1.SetActive(true);
        cartThings2.SetActive(true);
        cartThings3.SetActive(true);
        // A CanvasGroup keeps its settings while inactive, so the dump-truck panel stays invisible
        // and ignores clicks if it is later reactivated.
        dumpTruckThings3.GetComponent<CanvasGroup>().alpha = 0f;
        dumpTruckThings3.GetComponent<CanvasGroup>().interactable =false;
        dumpTruckThings3.GetComponent<CanvasGroup>().blocksRaycasts = false;
        cartThings3.GetComponent<CanvasGroup>().alpha = 1f;
        cartThings3.GetComponent<CanvasGroup>().interactable = true;
        cartThings3.GetComponent<CanvasGroup>().blocksRaycasts = true;
        sacks.SetActive(false);
        levelClearCondition.SetActive(true);
        // Destroying this object removes the trigger, so the swap cannot happen again.
        Destroy(this.gameObject);
    }


}
