/*
 * Shows how many clients are left by setting mh_number to the mm_numbers sprite at that index.
 */
using UnityEngine;

public class C_ClientsCounter : MonoBehaviour {

	[SerializeField] private Sprite[] mm_numbers = new Sprite[0];
    [SerializeField] private SpriteRenderer mh_head;
    [SerializeField] private SpriteRenderer mh_body;
    [SerializeField] private SpriteRenderer mh_number;

	public void f_SetClientsLeft(int _number) {
		mh_number.sprite = mm_numbers[_number];
	}
}
