namespace ObveDex {
    
    
    public partial class uso_y_operacion {
    }
}
