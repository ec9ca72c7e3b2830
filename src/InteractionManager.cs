using UnityEngine;

public class InteractionManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Hits count only within 5 units. Every IInteractable on the hit collider is called, not
        // just the first.
        if (Input.GetMouseButtonDown(0)) // Проверка нажатия левой кнопки мыши
        {
            // Создаем луч из позиции камеры до точки, на которую нажал игрок
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // Выпускаем луч и проверяем, попал ли он в какой-либо объект
            if (Physics.Raycast(ray, out hit, 5))
            {
                if (hit.collider.TryGetComponent(out IInteractable obj))
                {
                    var components = hit.collider.GetComponents<IInteractable>();
                    foreach (var component in components)
                    {
                        component.Interact();
                    }
                }
            }
        }


    }
}
