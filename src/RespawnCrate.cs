/*
 * Replaces a PressureBlock that enters this trigger: the block is destroyed and a fresh crate is
 * spawned, unrotated, at the spawn point.
 */
using UnityEngine;

public class RespawnCrate : MonoBehaviour
{
    [SerializeField] private Transform crateSpawnPoint;
    [SerializeField] private GameObject cratePrefab;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("PressureBlock"))
        {
            Destroy(other.gameObject);
            Instantiate(cratePrefab, crateSpawnPoint.position, Quaternion.identity);
        }
    }
}
