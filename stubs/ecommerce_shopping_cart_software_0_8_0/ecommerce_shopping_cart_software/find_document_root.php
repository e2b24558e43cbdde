<?php
// Stand-in for the shop package's probe page: prints the name of the folder it stands in.
echo '%%%' . basename(__DIR__) . '%%%';
