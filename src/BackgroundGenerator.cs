/*
 * Extends a side-scrolling level by cloning rows of background objects one sprite width to the
 * right as the camera advances. Rows are kept in indexedBackgroundObjects. Update compares the
 * camera's x with the current row's first object: it builds the next row while the camera is in
 * that sprite's first half, and it advances the index once the camera passes the midpoint. Each
 * new row may get paired transition sprites and one enemy, all placed from the shared
 * newBackgroundXPosition. After the last row, the final scene is moved into place.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class BackgroundGenerator : MonoBehaviour {
    public Camera characterCamera;
    public List<GameObject> initialBackgroundObjects;
    public List<GameObject> enemies;
    public float playerZ;
    public GameObject finalScene;
    public List<GameObject> primaryBackgroundTransitions;
    public List<GameObject> secondaryBackgroundTransitions;
    public int levelSize = 5;

    /// <summary>
    /// Row 0 is initialBackgroundObjects, and each row n holds clones of row n-1.
    /// </summary>
    private List<List<GameObject>> indexedBackgroundObjects = new List<List<GameObject>>();
    private int currentBackgroundIndex = 0;
    private float spriteWidth = 0;
    /// <summary>
    /// Holds the x of the last clone made. Transitions, enemies and the final scene all read it, so
    /// it must be set before they are placed.
    /// </summary>
    private float newBackgroundXPosition;

    // Start is called before the first frame update
    void Start() {
        if (initialBackgroundObjects != null) {
            indexedBackgroundObjects.Add(initialBackgroundObjects);
            computeSpriteWidth();
        }
    }

    // Update is called once per frame
    void Update() {
        float cameraXPosition = characterCamera.GetComponent<Transform>().position.x;
        List<GameObject> currentBackgrounds = getCurrentBackgrounds();
        if (currentBackgrounds.Count > 0) {
            float firstBackgroundXPosition = currentBackgrounds[0].GetComponent<Transform>().position.x;
            if (cameraXPosition > firstBackgroundXPosition) {
                // Between the first object's x and its midpoint, generation is tried every frame
                // and its guard allows only one new row; past the midpoint the index advances.
                if (cameraXPosition > firstBackgroundXPosition + spriteWidth / 2) {
                    currentBackgroundIndex += 1;
                }
                else {
                    generateNewBackgrounds();
                }
            }
        }
    }

    private void computeSpriteWidth() {
        foreach(List<GameObject> backgroundRow in indexedBackgroundObjects) {
            foreach(GameObject o in backgroundRow) {
                SpriteRenderer spriteRenderer = o.GetComponent<SpriteRenderer>();
                if (spriteRenderer != null) {
                    // Only the first SpriteRenderer of row 0 counts; if there is none, spriteWidth
                    // stays 0.
                    spriteWidth = spriteRenderer.size.x;
                    break;
                }
            }
            break;
        }
    }

    private void generateNewBackgrounds() {
        List<GameObject> currentBackgrounds = getCurrentBackgrounds();
        int indexNextBackgrounds = currentBackgroundIndex + 1;
        // Requires a non-empty current row, no next row yet and an index below levelSize - 1, so
        // levelSize 5 makes at most rows 1 to 4.
        if (currentBackgrounds.Count > 0 && indexedBackgroundObjects.Count - 1 < indexNextBackgrounds && currentBackgroundIndex < levelSize - 1) {
            generateNewBackgroundsEntry(currentBackgrounds);
            generateEnemies();
        }
        // Runs on every frame of the last row's generation window and places the final scene at
        // the same x each time.
        if (currentBackgroundIndex == levelSize - 1) {
            displayFinalPart();
        }
    }

    private void generateNewBackgroundsEntry(List<GameObject> currentBackgrounds) {
        List<GameObject> newBackgrounds = new List<GameObject>();
        Debug.Log("Generate new backgrounds");
        Vector3 currentPosition;
        foreach(GameObject o in currentBackgrounds) {
            currentPosition = o.GetComponent<Transform>().position;
            // For example, x 10 with width 20 gives a clone at x 30 with the same y and z.
            newBackgroundXPosition = currentPosition.x + spriteWidth;
            Vector3 newPosition = new Vector3(newBackgroundXPosition, currentPosition.y, currentPosition.z);
            GameObject newBackground = Instantiate(o, newPosition, transform.rotation);
            newBackgrounds.Add(newBackground);
        }

        // Transitions are placed only when both lists have equal length, since one index picks
        // from both, and are not empty.
        if(primaryBackgroundTransitions.Count == secondaryBackgroundTransitions.Count && primaryBackgroundTransitions.Count > 0) {
            // Rounded up so the last row's index stays inside the lists: levelSize 5 with 2
            // transitions gives 3.
            int modulo = Mathf.CeilToInt((float)levelSize / primaryBackgroundTransitions.Count);
            // With modulo 3, currentBackgroundIndex 0 and 1 pick transition 0, and 2 and 3 pick
            // transition 1.
            int transitionIndex = (currentBackgroundIndex + 1) / modulo;
            GameObject primaryBackgroundTransition = primaryBackgroundTransitions[transitionIndex];
            currentPosition = new Vector3(newBackgroundXPosition, primaryBackgroundTransition.transform.position.y, primaryBackgroundTransition.transform.position.z);
            Instantiate(primaryBackgroundTransition, currentPosition, transform.rotation);
            GameObject secondaryBackgroundTransition = secondaryBackgroundTransitions[transitionIndex];
            currentPosition = new Vector3(newBackgroundXPosition, secondaryBackgroundTransition.transform.position.y, secondaryBackgroundTransition.transform.position.z);
            Instantiate(secondaryBackgroundTransition, currentPosition, transform.rotation);
        }
        else if(primaryBackgroundTransitions.Count != secondaryBackgroundTransitions.Count) {
            Debug.Log("The number of primary background is not the same as the secondary");
        }

        indexedBackgroundObjects.Add(newBackgrounds);
    }

    private List<GameObject> getCurrentBackgrounds() {
        // Returning an empty list once the index has run past the created rows makes Update stop
        // generating and advancing.
        if(indexedBackgroundObjects.Count - 1 >= currentBackgroundIndex) {
            return indexedBackgroundObjects[currentBackgroundIndex];
        }
        return new List<GameObject>();
    }

    private void generateEnemies() {
        foreach(GameObject gameObject in enemies) {
            // Random.Range with int arguments returns 0 to 9, so each enemy has an 8 in 10 chance;
            // the first success ends the loop, so a row gets at most one enemy.
            float randomNumber = Random.Range(0, 10);
            if(randomNumber >= 2) {
                Vector3 enemyRandomPosition = new Vector3(newBackgroundXPosition, 0, playerZ);
                Instantiate(gameObject, enemyRandomPosition, transform.rotation);
                break;
            }
        }
    }

    private void displayFinalPart() {
        Vector3 currentPosition = finalScene.transform.position;
        float newPositionX = newBackgroundXPosition + finalScene.GetComponentInChildren<SpriteRenderer>().size.x / 2;
        finalScene.transform.position = new Vector3(newPositionX, currentPosition.y, currentPosition.z);
    }
}
