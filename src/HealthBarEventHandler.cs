/*
 * Turns the sibling HealthBar's health readings into UnityEvents by comparing each frame's value
 * with the last recorded one. The branches are exclusive, so one event group at most fires per
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public partial class HealthBarEventHandler : MonoBehaviour
{
    public UnityEvent OnDeath = new UnityEvent();
    public UnityEvent OnHealthIncrease = new UnityEvent();
    public UnityEvent OnHealthDecrease = new UnityEvent();
    public UnityEvent OnHalthChange = new UnityEvent();
    public UnityEvent OnHealthRestored = new UnityEvent();
    private HealthBar healthBar;
    private float lastHealth;
    private float curHealth;
    private bool isDead;
    private int hitsCount;

    void Start()
    {
        healthBar = GetComponent<HealthBar>();
        lastHealth = healthBar.GetDefaultHealth();
    }

    void Update()
    {
        curHealth = healthBar.GetCurrentHealth();
        
        // Death fires once; only a later increase clears isDead. lastHealth is not updated here,
        // so a drop from 50 to 0 fires OnDeath, then OnHealthDecrease on the next frame.
        if (curHealth <= 0 && !isDead)
        {
            OnDeath.Invoke();
            isDead = true;
        }
        else if (lastHealth < curHealth && curHealth != 0)
        {
            OnHealthIncrease.Invoke();
            OnHalthChange.Invoke();
            lastHealth = curHealth;
            isDead = false;
        }
        else if (lastHealth > curHealth)
        {
            OnHealthDecrease.Invoke();
            OnHalthChange.Invoke();
            hitsCount += 1;
            lastHealth = curHealth;
        } 
        else if (curHealth == healthBar.GetDefaultHealth() && hitsCount > 0)
        {
            OnHealthRestored.Invoke();
            this.ResetHitsCount();         
        }
    }

    private void ResetHitsCount(){
        hitsCount = 0;
    } 

    
}
