using System.Collections.Generic;
