/*
 * Initializes the sibling Carousel with one element, naming each bound item and its text after its
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CarouselTest : MonoBehaviour {
	public GameObject prefab;

	private void Start()
	{
		this.GetComponent<Carousel>().Init(1, this.prefab, (go, i) => {
			go.name = "Item(" + i + ")";
			go.GetComponentInChildren<Text>().text = "Item(" + i + ")";
		});
	}

	void Update () {
	}
}
